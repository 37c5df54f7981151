/*
 * Extension helpers that read an integer or a query-string value, and rewrite SQL text. The three
 * SQL methods chain ReplaceWhere and ReplaceSQL, each replacing the middle group of the first
 * regex match and skipping blank values.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace MyLibrary
{
    public static class StringExt
    {
        /// <summary>
        /// 轉為整數，無法轉換時為 0。
        /// </summary>
        public static int GetInt(this string pValue)
        {
            return DBConver.ToInt(pValue);
        }

        /// <summary>
        /// 取得查詢字串的值，查無時為 null；pIsTrim 為 true 時去除前後空白。
        /// </summary>
        public static string GetValue(this NameValueCollection pQueryString, string pName, bool pIsTrim)
        {
            string vValue = pQueryString[pName];
            return pIsTrim && vValue != null ? vValue.Trim() : vValue;
        }

        /// <summary>
        /// 有值時，pSELECT 取代選取欄位，pWHERE 取代 WHERE 1 = 1 之後的條件，pORDER 取代排序欄位。
        /// </summary>
        public static string SelectExtension(this string pSQL, string pSELECT, string pWHERE, string pORDER)
        {
            // The lazy middle group ends at the first FROM, and a TOP 100 PERCENT prefix stays in
            // group 1.
            string vSQL = ReplaceSQL(pSQL, @"(SELECT\s+(?:TOP\s+100\s+PERCENT\s+)?)(.*?)(\s+FROM\s)", pSELECT);
            vSQL = ReplaceWhere(vSQL, pWHERE);
            // Group 2 runs to the end of the text, so everything after the first ORDER BY is
            // replaced.
            return ReplaceSQL(vSQL, @"(ORDER\s+BY\s)(.*?)(\s*\z)", pORDER);
        }

        /// <summary>
        /// 有值時，pWHERE 取代 WHERE 1 = 1 之後的條件。
        /// </summary>
        public static string DeleteSqlExtension(this string pSQL, string pWHERE)
        {
            return ReplaceWhere(pSQL, pWHERE);
        }

        /// <summary>
        /// 有值時，pSET 取代 SET 的欄位清單，pWHERE 取代 WHERE 1 = 1 之後的條件。
        /// </summary>
        public static string UpdateSqlExtension(this string pSQL, string pSET, string pWHERE)
        {
            // SET is replaced only when a FROM follows it.
            return ReplaceWhere(ReplaceSQL(pSQL, @"(\sSET\s)(.*?)(\s+FROM\s)", pSET), pWHERE);
        }

        private static string ReplaceWhere(string pSQL, string pWHERE)
        {
            // Group 3 keeps any trailing ORDER BY, so only the conditions are replaced. Whitespace
            // must follow the second 1.
            return ReplaceSQL(pSQL, @"(WHERE\s+1\s*=\s*1\s)(.*?)((?:ORDER\s+BY\s.*)?\z)", pWHERE);
        }

        /// <summary>
        /// 以 pValue 取代 pPattern 第二組所對應的 SQL 片段；pValue 為空時不變。
        /// </summary>
        private static string ReplaceSQL(string pSQL, string pPattern, string pValue)
        {
            // A null or blank value returns the SQL unchanged, so callers can skip a part.
            if (string.IsNullOrWhiteSpace(pValue))
                return pSQL;
            // Singleline lets the lazy groups span line breaks. Count 1 rewrites only the first
            // match, and the new value is padded with spaces.
            return new Regex(pPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline)
                .Replace(pSQL, m => m.Groups[1].Value + " " + pValue + " " + m.Groups[3].Value, 1);
        }
    }
}
