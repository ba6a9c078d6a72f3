using System.Data;
using System.Net;
using System.Text;

namespace alsaVia
{
    /// <summary>
    /// Параметры доступа к отчетам и преобразование таблицы отчета в HTML.
    /// </summary>
    public class UCAccessPArameter
    {
        /// <summary>Таблица в HTML-страницу с заголовком title: строка заголовков и строки значений.</summary>
        public static string Convert2HtmlEx(DataTable dt, string title)
        {
            // Built in one pass. An empty table still gives a complete page with the title and an
            // empty header row, and a table with no columns gives an empty first row.
            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"><title>").Append(WebUtility.HtmlEncode(title))
                .Append("</title></head><body><h3>").Append(WebUtility.HtmlEncode(title))
                .Append("</h3><table border=\"1\" cellspacing=\"0\" cellpadding=\"3\"><tr>");
            foreach (DataColumn column in dt.Columns)
                html.Append("<th>").Append(WebUtility.HtmlEncode(column.ColumnName)).Append("</th>");
            html.Append("</tr>");
            foreach (DataRow row in dt.Rows)
            {
                html.Append("<tr>");
                // ItemArray holds values in column order, so each cell lands under its own header.
                // DBNull cells format as empty text and show as empty cells.
                foreach (object cell in row.ItemArray)
                    html.Append("<td>").Append(WebUtility.HtmlEncode(cell.ToString())).Append("</td>");
                html.Append("</tr>");
            }
            html.Append("</table></body></html>");
            return html.ToString();
        }
    }
}
