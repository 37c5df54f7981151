using System.Data.SqlClient;
using wellaNex.DAT;

namespace wellaNex.Biz
{
    public class wellaNexBase01
    {
        /// <summary>
        /// Delegates to a new wellaNex01 on each call and returns its result unchanged.
        /// </summary>
        public int getSystemNo(int tmpDefault_Year, string tmpConnectionTxt)
        {
            return new wellaNex01().getSystemNo(tmpDefault_Year, tmpConnectionTxt);
        } //getSystemNo

    } //wellaNexBase01
} //wellaNex.Biz
