using DefinitionLibrary;
using System.Collections.Generic;
using System.Linq;

namespace DecoderLibrary
{
    /// <summary>
    /// Each decoder subclass supplies its own lookup tables and the two lookups keyed by code and
    /// request type.
    /// </summary>
    public abstract class AbstraсtDecoderClass
    {
        public abstract dgDecoderMetod MetodDecoder(string x,int typeRequest);
        public abstract string metodNameParametersToMetod(string x, int typeRequest);
        public abstract Dictionary<string, string> createdictayNameParameters();
        public abstract Dictionary<string, dgDecoderMetod> createDictayDecoderMetod();

        public abstract Dictionary<string, string> createdictayNameParametersToMetod();
        public abstract Dictionary<string, dgDecoderMetod> createDictayDecoderMetodToMetod();

        public abstract void createAllDictionary();

        /// <summary>Декодер и имя параметра для чтения (typeRequest = 1).</summary>
        public dgDecoderMetod MetodDecoder(string x)
        {
            return MetodDecoder(x, (int)TypeR.getRequestBasic);
        }

        public string metodNameParametersToMetod(string x)
        {
            return metodNameParametersToMetod(x, (int)TypeR.getRequestBasic);
        }

        /// <summary>Атрибут ключа "класс,OBIS,атрибут" без выборочного доступа после "$"; null — в ключе меньше трех частей.</summary>
        private static string attribute(string[] key)
        {
            return key.Length < 3 ? null : key[2].Split('$')[0];
        }

        /// <summary>Декодер из table: сначала по полному ключу "класс,OBIS,атрибут", затем по атрибуту.</summary>
        protected static dgDecoderMetod decoderByAttribute(Dictionary<string, dgDecoderMetod> table, string x)
        {
            string[] key = x.Split(',');
            string attribute = AbstraсtDecoderClass.attribute(key);
            dgDecoderMetod metod;
            return attribute != null && (table.TryGetValue(key[0] + "," + key[1] + "," + attribute, out metod) || table.TryGetValue(attribute, out metod))
                ? metod : null;
        }

        /// <summary>Имя параметра из names по атрибуту ключа; пустая строка, если его нет.</summary>
        protected static string nameByAttribute(Dictionary<string, string> names, string x)
        {
            string attribute = AbstraсtDecoderClass.attribute(x.Split(','));
            return attribute == null ? string.Empty : names.FirstOrDefault(p => p.Key.EndsWith("," + attribute)).Value ?? string.Empty;
        }
    }
}
