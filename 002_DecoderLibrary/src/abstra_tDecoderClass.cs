using DefinitionLibrary;
using System.Collections.Generic;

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
    }
}
