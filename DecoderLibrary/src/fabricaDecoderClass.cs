/*
 * Creates the decoder for a meter object class. An instance can only be obtained through
 * createFabricaDecoderClass, which stores the list-box callback. createSpecificCDecoder then
 * passes that callback to most of the decoders it builds. It returns null for any typeMeter other
 * than 0 or any class id it does not list.
 */
using DefinitionLibrary;

namespace DecoderLibrary
{
    // фабрика для создания классов декодировочных 
    public class fabricaDecoderClass
    {
        /// <summary>
        /// Callback shared with every decoder whose constructor accepts it.
        /// </summary>
        private dgaddItemListBox metodaddItemListBox;
        private fabricaDecoderClass(dgaddItemListBox metodaddItemListBox)
        {
            this.metodaddItemListBox = metodaddItemListBox;
        }
        private fabricaDecoderClass()
        {

        }
        /// <summary>
        /// Static entry point; both constructors are private.
        /// </summary>
        public static fabricaDecoderClass createFabricaDecoderClass(dgaddItemListBox metodaddItemListBox)
        {
            return new fabricaDecoderClass(metodaddItemListBox);
        }
        /// <summary>
        /// Picks a decoder by class id. Only typeMeter 0 is handled, covering ids 1, 3, 4, 7, 8, 9,
        /// 11, 15, 20, 22, 23, 70 and 71. For example, (0, 20) returns DecoderClassId20 with the
        /// callback, while (1, 20) returns null, so callers must check the result.
        /// </summary>
        public AbstraсtDecoderClass createSpecificCDecoder(int typeMeter, int idClass)
        {
            if ((typeMeter == 0) && (idClass == 8))
            {  
                return new decoderClassid8(metodaddItemListBox);
            }
            else
                if ((typeMeter == 0) && (idClass == 3))
                {
                    // This decoder is built with no arguments, so it does not receive the
                    // callback.
                    return new decoderClassidG3();
                }
                else
                    if ((typeMeter == 0) && (idClass == 4))
                    {
                        return new DecoderClassId4(metodaddItemListBox);
                    }
                    else
                        if ((typeMeter == 0) && (idClass == 1))
                        {
                            return new decoderClassid1(metodaddItemListBox);
                        }
                        else
                            if ((typeMeter == 0) && (idClass == 7))
                            {
                                return new decoderClassid7(metodaddItemListBox);
                            }
                            else
                                if ((typeMeter == 0) && (idClass == 9))
                                {
                                    return new DecoderClass9(metodaddItemListBox);
                                }

                                else
                                    if ((typeMeter == 0) && (idClass == 11))
                                    {
                                        return new DecoderClassid11(metodaddItemListBox);
                                    }
                                    else
                                        if ((typeMeter == 0) && (idClass == 23))
                                        {
                                            return new decoderClassid23(metodaddItemListBox);
                                        }
                                        else
                                         if ((typeMeter == 0) && (idClass == 15))
                                        {
                                            return new DecoderClassid15(metodaddItemListBox);
                                        }
                                        else
                                          if ((typeMeter == 0) && (idClass == 20))
                                        {
                                            return new DecoderClassId20(metodaddItemListBox);
                                        }
                                        else
                                          if ((typeMeter == 0) && (idClass == 70))
                                        {
                                            return new DecoderClass70(metodaddItemListBox);
                                        }
                                        else
                                            if ((typeMeter == 0) && (idClass == 71))
                                            {
                                                // This decoder is also built with no arguments and
                                                // gets no callback.
                                                return new DecoderClass71();
                                            } 
                                            else 
                                             if ((typeMeter == 0) && (idClass == 22))
                                              {
                                                  return new DecoderClass22(metodaddItemListBox);
                                              }
                                            else return null;
        }
    }
}
