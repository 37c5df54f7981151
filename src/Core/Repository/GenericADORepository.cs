/*
 * Runs SQL text supplied by subclasses against a provider chosen by its invariant name, and maps
 * result columns onto properties of T by name. Each public call builds parameters from an object's
 * properties or a dictionary's entries, opens a fresh connection, runs one command and disposes
 * the connection, so no connection is kept between calls. Subclasses override only the SQL
 * builders they need; calling an operation whose builder is not overridden throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace Core.Repository
{
    /// <summary>
    /// 程式唯一的連線設定（connectionStrings 的 wellaNex）。
    /// </summary>
    public static class ConnectionSetting
    {
        public static ConnectionStringSettings Default
        {
            get { return ConfigurationManager.ConnectionStrings["wellaNex"]; }
        }
    }

    /// <summary>
    /// 以子類別提供的 SQL 存取 T：所有值皆以參數傳入，查詢結果依欄位名稱對應至 T 的屬性。
    /// 連線於每次呼叫時開啟並關閉。
    /// </summary>
    public abstract class GenericADORepository<T> : IDisposable where T : new()
    {
        private readonly DbProviderFactory _Factory;
        private readonly string _ConnectionString;

        protected GenericADORepository(string pConnectionString, string pProviderName)
        {
            _ConnectionString = pConnectionString;
            _Factory = DbProviderFactories.GetFactory(pProviderName);
        }

        /// <summary>
        /// Reads the single configured connection entry; if that entry is absent, Default is null
        /// and construction throws.
        /// </summary>
        protected GenericADORepository()
            : this(ConnectionSetting.Default.ConnectionString, ConnectionSetting.Default.ProviderName)
        {
        }

        protected virtual string SelectSQL() { throw new NotSupportedException(); }

        protected virtual string SelectAnySQL(string pSELECT, string pWHERE, string pORDER) { throw new NotSupportedException(); }

        protected virtual string InsertSQL() { throw new NotSupportedException(); }

        protected virtual string DeleteSQL(string pWHERE) { throw new NotSupportedException(); }

        protected virtual string UpdateSQL(string pSET, string pWHERE) { throw new NotSupportedException(); }

        /// <summary>
        /// 依鍵值查詢，pKeys 的各屬性為 SQL 的同名參數。
        /// </summary>
        public IEnumerable<T> SelectByKeys(object pKeys)
        {
            // Each property of pKeys becomes a parameter, and a null property is sent as SQL NULL,
            // so a clause such as "@x IS NULL" can treat that key as unrestricted.
            return Query(SelectSQL(), pKeys);
        }

        /// <summary>
        /// 以 pWHERE、pORDER 查詢並傳回第 pPageIndex 頁（由 0 起算）；pTotalCount 為符合的總筆數。
        /// </summary>
        public IEnumerable<T> SelectAny(string pWHERE, string pORDER, object pValues, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // Every matching row is read into memory and paging is done on the list, so
            // pTotalCount is the full match count. Example: 25 rows with pPageIndex 2 and
            // pPageSize 10 skip 20 and return rows 21–25, with pTotalCount 25.
            List<T> vRows = Query(SelectAnySQL("", pWHERE, pORDER), pValues);
            pTotalCount = vRows.Count;
            return vRows.Skip(pPageIndex * pPageSize).Take(pPageSize).ToList();
        }

        public int Insert(T pData)
        {
            return Execute(InsertSQL(), pData);
        }

        /// <summary>
        /// 更新 pKeysOld 所指的資料列；舊鍵值以 @KeysOld_欄位名稱 傳入。
        /// </summary>
        public int Update(T pData, object pKeysOld)
        {
            // Data values become parameters named after T's properties. Old key values get a
            // KeysOld_ prefix so they don't collide with the new value of the same key. Example:
            // old keys { tsbPayeeNo = "C1", tsbPayeeKind = "1" } give " AND A.tsbPayeeNo =
            // @KeysOld_tsbPayeeNo AND A.tsbPayeeKind = @KeysOld_tsbPayeeKind".
            Dictionary<string, object> vValues = GetValues(pData);
            string vWHERE = "";
            foreach (KeyValuePair<string, object> vKey in GetValues(pKeysOld))
            {
                vWHERE += " AND A." + vKey.Key + " = @KeysOld_" + vKey.Key;
                vValues["KeysOld_" + vKey.Key] = vKey.Value;
            }
            return Execute(UpdateSQL("", vWHERE), vValues);
        }

        public int Delete(object pKeys)
        {
            return Execute(DeleteSQL(""), pKeys);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// 參數值：pValues 為字典時直接使用，否則取其各屬性。
        /// </summary>
        private static Dictionary<string, object> GetValues(object pValues)
        {
            IDictionary<string, object> vDictionary = pValues as IDictionary<string, object>;
            if (vDictionary != null)
                return new Dictionary<string, object>(vDictionary);
            // A dictionary is copied so Update can add entries without changing the caller's
            // dictionary. Any other object contributes each public property read by reflection,
            // and a null pValues throws here.
            return pValues.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(pValues, null));
        }

        private List<T> Query(string pSQL, object pValues)
        {
            List<T> vRows = new List<T>();
            using (DbConnection vConnection = OpenConnection())
            using (DbDataReader vReader = NewCommand(vConnection, pSQL, pValues).ExecuteReader())
            {
                while (vReader.Read())
                {
                    T vRow = new T();
                    for (int i = 0; i < vReader.FieldCount; i++)
                    {
                        // Columns match properties by exact, case-sensitive name. A column without
                        // a matching property is ignored, and DBNull leaves the property at its
                        // default.
                        PropertyInfo vProperty = typeof(T).GetProperty(vReader.GetName(i));
                        // Values are converted to the property type, or to a nullable property's
                        // underlying type, so for example an int column can fill an int? property.
                        if (vProperty != null && !vReader.IsDBNull(i))
                            vProperty.SetValue(vRow, Convert.ChangeType(vReader.GetValue(i), Nullable.GetUnderlyingType(vProperty.PropertyType) ?? vProperty.PropertyType), null);
                    }
                    vRows.Add(vRow);
                }
            }
            return vRows;
        }

        private int Execute(string pSQL, object pValues)
        {
            using (DbConnection vConnection = OpenConnection())
                return NewCommand(vConnection, pSQL, pValues).ExecuteNonQuery();
        }

        private DbConnection OpenConnection()
        {
            DbConnection vConnection = _Factory.CreateConnection();
            vConnection.ConnectionString = _ConnectionString;
            vConnection.Open();
            return vConnection;
        }

        private static DbCommand NewCommand(DbConnection pConnection, string pSQL, object pValues)
        {
            DbCommand vCommand = pConnection.CreateCommand();
            vCommand.CommandText = pSQL;
            foreach (KeyValuePair<string, object> vValue in GetValues(pValues))
            {
                DbParameter vParameter = vCommand.CreateParameter();
                vParameter.ParameterName = "@" + vValue.Key;
                // A null value is replaced by DBNull.Value so the provider sends SQL NULL instead
                // of treating the parameter as having no value.
                vParameter.Value = vValue.Value ?? DBNull.Value;
                vCommand.Parameters.Add(vParameter);
            }
            return vCommand;
        }
    }
}
