/*
 * Stores one read parameter (name, type, value, description, date, dimension) as strings that all
 * start empty rather than null. Instances come from static factories, because the constructors
 * that take arguments are private. IndexatorResultRead then reads the fields by column position,
 * so callers can fill a table row in a loop.
 */
namespace DefinitionLibrary
{
    public class resultRead
        {
            public resultRead() {}
            public static resultRead createresultRead()
            {
                return new resultRead();
            }
            private resultRead(string nameParameter, string typeParameter, string valueParameter, string descriptionParameter, string dateParameters)
            {
                this.descriptionParameter = descriptionParameter;
                this.nameParameter = nameParameter;
                this.valueParameter = valueParameter;
                this.typeParameter = typeParameter;
                this.dateParameters = dateParameters;
            }
            /// <summary>
            /// Copies all five arguments, so dimensionParameters keeps its empty default until a
            /// caller sets it.
            /// </summary>
            public static resultRead createResultRead(string nameParameter, string typeParameter, string valueParameter, string descriptionParameter, string dateParameters)
            {
                return new resultRead(nameParameter, typeParameter, valueParameter, descriptionParameter, dateParameters);
            }
            private resultRead(string nameParameter, string typeParameter, string valueParameter, string descriptionParameter)
            {
            this.descriptionParameter = descriptionParameter;
            this.nameParameter = nameParameter;
            this.valueParameter = valueParameter;
            this.typeParameter = typeParameter;
            dateParameters = dateParameters;
            }
            public static resultRead createResultRead(string nameParameter, string typeParameter, string valueParameter, string descriptionParameter)
            {
                return new resultRead(nameParameter, typeParameter, valueParameter, descriptionParameter);
            }
            public string nameParameter { get; set; } = string.Empty;
            public string typeParameter { get; set; } = string.Empty;
            public string valueParameter { get; set; } = string.Empty;
            public string descriptionParameter { get; set; } = string.Empty;
            public string dateParameters { get; set; } = string.Empty;
            /// <summary>
            /// No constructor or factory sets this; a caller has to assign it after creation.
            /// </summary>
            public string dimensionParameters { get; set; } = string.Empty;

            /// <summary>
            /// Maps a column index to a field: 0 name, 1 value, 2 dimension, 3 date, 4 description.
            /// typeParameter has no index, and any other index, including negative ones, returns an
            /// empty string. For example, i = 2 returns dimensionParameters, and i = 5 returns "".
            /// </summary>
            public static string IndexatorResultRead(resultRead q, int i)
            {
            if (i == 0)
                return q.nameParameter;
            if(i==1)
                return q.valueParameter.ToString();
            if (i == 2)
                return q.dimensionParameters.ToString();
            if (i == 3)
                return q.dateParameters.ToString();
            if (i == 4)
                return q.descriptionParameter.ToString();
            return string.Empty;
            }
        }
}
