/*
 * Keeps one static list of read results shared by every caller, and looks up entries in it by
 * description.
 */
using System.Collections.Generic;

namespace DefinitionLibrary
{
    public class listResultRead
    {
        public static List<resultRead> listRr = new List<resultRead>();

        public static resultRead returnRecord(string x)
        {
            resultRead returnValue = null;
            foreach(resultRead rr in listRr)
            {
                // This is a linear scan that returns the first match. Duplicate descriptions hide
                // later entries, and null is returned when nothing matches.
                if(rr.descriptionParameter == x)
                {
                    return rr;
                }

            }
            return returnValue;
        }
    }
}
