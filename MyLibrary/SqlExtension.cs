/*
 * Splices caller-supplied SQL fragments into a base statement by searching it for the keywords
 * ORDER BY, SET and FROM. Each search is case-sensitive and uses the first match, so the base text
 * must contain the keywords it relies on.
 */
using System;

namespace MyLibrary
{
    public static class SqlExtension
    {
        //pSELECT 取代 FROM 前的 *，pWHERE 接在 WHERE 條件後 (ORDER BY 前)，pORDER 取代 ORDER BY 之後的全部
        public static string SelectExtension(this string pSQL, string pSELECT, string pWHERE, string pORDER)
        {
            string strSQL = pSQL;
            if (!string.IsNullOrEmpty(pORDER))
            {
                // For example, the base "... WHERE 1=1 ORDER BY A" with pORDER "B DESC" becomes
                // "... WHERE 1=1 ORDER BY B DESC" plus a newline. The ORDER clause is rewritten
                // first so the WHERE text is then inserted right before it.
                int intOrder = strSQL.IndexOf("ORDER BY") + "ORDER BY".Length;
                strSQL = strSQL.Substring(0, intOrder) + " " + pORDER + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(pWHERE))
            {
                strSQL = strSQL.Insert(strSQL.IndexOf("ORDER BY"), pWHERE + Environment.NewLine);
            }
            if (!string.IsNullOrEmpty(pSELECT))
            {
                // LastIndexOf counts backwards from FROM, so this finds the last * that comes
                // before the FROM keyword.
                int intStar = strSQL.LastIndexOf("*", strSQL.IndexOf("FROM"));
                strSQL = strSQL.Substring(0, intStar) + pSELECT + strSQL.Substring(intStar + 1);
            }
            return strSQL;
        }

        //pWHERE 接在 WHERE 條件後
        public static string DeleteSqlExtension(this string pSQL, string pWHERE)
        {
            // The text is appended at the very end, so the base statement must end inside its
            // WHERE condition.
            return string.IsNullOrEmpty(pWHERE) ? pSQL : pSQL + pWHERE + Environment.NewLine;
        }

        //pSET 取代 SET 到 FROM 之間，pWHERE 接在 WHERE 條件後
        public static string UpdateSqlExtension(this string pSQL, string pSET, string pWHERE)
        {
            string strSQL = pSQL;
            if (!string.IsNullOrEmpty(pSET))
            {
                int intSet = strSQL.IndexOf("SET") + "SET".Length;
                // Keeps everything from the first FROM after SET onward, which drops the original
                // assignments.
                strSQL = strSQL.Substring(0, intSet) + " " + pSET + Environment.NewLine + strSQL.Substring(strSQL.IndexOf("FROM", intSet));
            }
            return strSQL.DeleteSqlExtension(pWHERE);
        }
    }
}
