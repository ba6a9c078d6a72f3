using DecoderLibrary;
using DefinitionLibrary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace alsaVia
{
    /// <summary>
    /// Параметры, выводимые на индикатор: список захватываемых объектов (атрибут 3) профиля индикации
    /// (класс 7, argument.obisKodForValue при создании страницы), по строке IndicationX на параметр.
    /// </summary>
    public class IndicationPage : ManagmentReadPage
    {
        /// <summary>Профиль индикации, заданный при создании страницы (общее поле argument меняют и журналы).</summary>
        private readonly string obisProfile;

        public IndicationPage(ArgumentListProfil argument)
            : base(argument, CustomCommands.ReadAllIndicationObject, "Прочитать параметры индикации", null, null)
        {
            obisProfile = argument.obisKodForValue;
        }

        protected override List<string> ReadCommands()
        {
            return new List<string> { "07," + obisProfile + ",03" };
        }

        protected override IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            List<DefinitionLibrary.IndicationX> list = new List<DefinitionLibrary.IndicationX>();
            fabricaDecoderClass factory = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
            foreach (AnswerResult answer in answers)
            {
                string objects = decoderClassid7.analysis07_XX_03(BasicClass.massivByteToString(answer.ReadAnswer));
                foreach (string column in objects.Split('$').Select(ClassFunctionDecoder.obisCodColumnsProfil).Where(c => !string.IsNullOrEmpty(c)))
                {
                    string[] parts = column.Split(',');
                    AbstraсtDecoderClass decoder = factory.createSpecificCDecoder(0, System.Convert.ToInt32(parts[0]));
                    decoder?.createAllDictionary();
                    DefinitionLibrary.IndicationX item = DefinitionLibrary.IndicationX.createIndicationX();
                    item.np = (list.Count + 1).ToString();
                    item.idclass = parts[0];
                    item.obis = parts[1];
                    item.atribut = parts[2];
                    item.describ = decoder?.metodNameParametersToMetod(column, 1) ?? string.Empty;
                    // Регистр называется своим объектом (имя при атрибуте 3), а не именем значения "Value".
                    if (item.describ == "Value")
                        item.describ = decoder.metodNameParametersToMetod(parts[0] + "," + parts[1] + ",03", 1);
                    list.Add(item);
                }
            }
            return list;
        }
    }

    /// <summary>Параметры индикации для счетчиков с сегментной телеметрией.</summary>
    public class IndicationX : IndicationPage
    {
        public IndicationX(ArgumentListProfil argument) : base(argument)
        {
        }
    }
}
