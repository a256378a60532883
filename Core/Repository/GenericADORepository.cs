/*
 * Runs the CRUD contract over ADO.NET for any model type with a parameterless constructor, leaving
 * the SQL text to subclasses. Each public property of a model becomes a parameter named @Property,
 * and each result column is copied back into the property of the same name. Every public call
 * opens its own connection through the factory picked by provider name and disposes it before
 * returning. Save calls run one SQL text once per model on a shared connection and add up the
 * affected rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Core.Interface;

namespace Core.Repository
{
    public abstract class GenericADORepository<T> : IGenericRepository<T> where T : new()
    {
        /// <summary>
        /// Both fields are set only in the constructor, and every call builds a fresh connection
        /// from them.
        /// </summary>
        private string _ConnectionString;
        private DbProviderFactory _ProviderFactory;

        public GenericADORepository(string pConnectionString, string pProviderName)
        {
            _ConnectionString = pConnectionString;
            // The provider name must already be registered with DbProviderFactories when a
            // repository is built, as Main and the test class do first.
            _ProviderFactory = DbProviderFactories.GetFactory(pProviderName);
        }

        #region SQL
        protected abstract string SelectSQL();
        protected abstract string SelectAnySQL(string pSELECT, string pWHERE, string pORDER);
        protected abstract string InsertSQL();
        protected abstract string DeleteSQL(string pWHERE);
        protected abstract string UpdateSQL(string pSET, string pWHERE);
        #endregion

        #region Select
        public IEnumerable<T> SelectData(T pDataModel)
        {
            // The model acts as the parameter source: every property value is bound, whether or
            // not SelectSQL uses it.
            return ReadData(SelectSQL(), GetParameters(pDataModel));
        }

        public IEnumerable<T> SelectAnyData(string strTableName, string strWhere, string strOrder, DbParameter[] pParms)
        {
            // strTableName goes into SelectAnySQL's pSELECT slot, and a null parameter array
            // becomes an empty one so CreateCommand can still call ToArray on it.
            return ReadData(SelectAnySQL(strTableName, strWhere, strOrder), pParms ?? new DbParameter[0]);
        }
        #endregion

        #region Save
        public int InsertData(IEnumerable<T> pDataModels)
        {
            return ExecuteData(InsertSQL(), pDataModels);
        }

        public int UpdateData(IEnumerable<T> pDataModels)
        {
            // Both fragments are passed empty, so each model's property values are the only thing
            // that varies between rows.
            return ExecuteData(UpdateSQL("", ""), pDataModels);
        }

        public int DeleteData(IEnumerable<T> pDataModels)
        {
            return ExecuteData(DeleteSQL(""), pDataModels);
        }

        public int DeleteData(T pDataModel)
        {
            // Wraps the single model in a one-element array so it goes through the batch path and
            // returns that path's summed count.
            return DeleteData(new T[] { pDataModel });
        }
        #endregion

        #region ADO
        /// <summary>
        /// The returned connection is already open, and the caller must dispose it.
        /// </summary>
        private DbConnection OpenConnection()
        {
            DbConnection myConnection = _ProviderFactory.CreateConnection();
            myConnection.ConnectionString = _ConnectionString;
            myConnection.Open();
            return myConnection;
        }

        private DbCommand CreateCommand(DbConnection pConnection, string pSQL, IEnumerable<DbParameter> pParms)
        {
            DbCommand myCommand = _ProviderFactory.CreateCommand();
            myCommand.Connection = pConnection;
            myCommand.CommandText = pSQL;
            // ToArray enumerates the sequence here; GetParameters is a lazy iterator, so each
            // command gets its own newly created parameter objects.
            myCommand.Parameters.AddRange(pParms.ToArray());
            return myCommand;
        }

        //每個屬性以 @屬性名稱 傳入，null 以 DBNull 傳入
        private IEnumerable<DbParameter> GetParameters(T pDataModel)
        {
            // For example, a property CreateDate becomes the parameter @CreateDate holding that
            // property's current value.
            foreach (PropertyInfo myProperty in typeof(T).GetProperties())
            {
                DbParameter myParameter = _ProviderFactory.CreateParameter();
                myParameter.ParameterName = "@" + myProperty.Name;
                myParameter.Value = myProperty.GetValue(pDataModel) ?? DBNull.Value;
                yield return myParameter;
            }
        }

        private IEnumerable<T> ReadData(string pSQL, IEnumerable<DbParameter> pParms)
        {
            // Rows are collected into a list before the reader and connection are disposed, so
            // callers can enumerate the result afterwards.
            List<T> myResult = new List<T>();
            using (DbConnection myConnection = OpenConnection())
            using (DbCommand myCommand = CreateCommand(myConnection, pSQL, pParms))
            using (DbDataReader myReader = myCommand.ExecuteReader())
            {
                while (myReader.Read())
                {
                    T myItem = new T();
                    for (int intField = 0; intField < myReader.FieldCount; intField++)
                    {
                        // The column name must match a property name exactly, because GetProperty
                        // is case-sensitive by default. Columns with no matching property are
                        // skipped, and NULL columns leave the property at its default.
                        PropertyInfo myProperty = typeof(T).GetProperty(myReader.GetName(intField));
                        if (myProperty != null && !myReader.IsDBNull(intField))
                        {
                            // Convert.ChangeType cannot target Nullable<T>, so a DateTime?
                            // property is filled through its DateTime base type. For example, an
                            // Int64 value 1 read into an int property becomes 1.
                            Type myType = Nullable.GetUnderlyingType(myProperty.PropertyType) ?? myProperty.PropertyType;
                            myProperty.SetValue(myItem, Convert.ChangeType(myReader.GetValue(intField), myType, CultureInfo.InvariantCulture));
                        }
                    }
                    myResult.Add(myItem);
                }
            }
            return myResult;
        }

        private int ExecuteData(string pSQL, IEnumerable<T> pDataModels)
        {
            // An empty model sequence still opens a connection and returns 0.
            int intResult = 0;
            using (DbConnection myConnection = OpenConnection())
            {
                foreach (T myItem in pDataModels)
                {
                    using (DbCommand myCommand = CreateCommand(myConnection, pSQL, GetParameters(myItem)))
                    {
                        // The row counts are added up; two inserts that each affect one row return
                        // 2.
                        intResult += myCommand.ExecuteNonQuery();
                    }
                }
            }
            return intResult;
        }
        #endregion
    }
}
