/*
 * Holds one read parameter as text and fills itself only through the static factory, which calls
 * the private constructor. The constructor scales the raw value by a power of ten taken from atr3
 * and takes the unit from the same string.
 */
using System;
using NLog;

namespace DefinitionLibrary
{
    public class ExtendedRegister
    {
        public string nameParamters
        {
            get; set;
        }

        public string value
        {
            get; set;
        }

        public string unitValue
        {
            get; set;
        }

        public string status
        {
            get; set;
        }

        public string timeFix
        {
            get; set;
        }

        public string logName
        {
            get; set;
        }



        /// <summary>
        /// Создание объекта "Арифметической переменной" (тип 4)
        /// </summary>
        /// <param name="atr1"></param>
        /// <param name="atr2"></param>
        /// <param name="atr3"></param>
        /// <param name="atr4"></param>
        /// <param name="atr5"></param>
        /// <returns></returns>
        public static ExtendedRegister createExtendedRegister(string nameParameters, string atr1, string atr2, string atr3, string atr4, string atr5)
        {
            return new ExtendedRegister(nameParameters, atr1, atr2, atr3, atr4, atr5);
        }

        private ExtendedRegister(string nameParameters, string atr1, string atr2, string atr3, string atr4, string atr5)
        {
            try
            {
                nameParamters = nameParameters;
                logName = atr1;
                status = atr4;
                timeFix = atr5;

                // atr3 must have the form "exponent$unit". Any other number of '$'-separated parts
                // leaves value and unitValue null.
                string[] b = atr3.Split(new Char[] { '$' });
                if (b.Length == 2)
                {
                    if (!string.IsNullOrEmpty(atr2) && !string.IsNullOrEmpty(b[0]))
                    {
                        double v = Convert.ToDouble(atr2);
                        double d = Convert.ToInt32(b[0]);
                        v = v * Math.Pow(10, d);
                        value = v.ToString();
                    }
                    unitValue = b[1];
                }
            }
            catch
            {
                // The fields set before the failure keep their values. unitValue stays null if the
                // exception came before it was assigned, including when atr3 is null.
                value = string.Empty;
            }
        }
    }
}
