/*
 * Supplies the SQL text for the tsbPayee table through overrides of its generic ADO repository
 * base, one statement per operation. Each method builds a fixed statement whose parameter names
 * match the column names; three of them pass that text and the caller's pieces to string extension
 * methods.
 */
using System;
using MyLibrary;

using Core.Repository;

using wellaNex.Interface;
using wellaNex.Domain;

namespace wellaNex.Repository
{
    public class tsbPayeeRepository : GenericADORepository<tsbPayee>, IDisposable
    {
        public tsbPayeeRepository(string pConnectionString, string pProviderName)
            : base(pConnectionString, pProviderName)
        {
        }



        protected override string SelectSQL()
        {
            // A null parameter switches its key filter off. With @tsbPayeeNo = 'P1' and
            // @tsbPayeeKind null, every P1 row of any kind is returned; with both null, all rows
            // are. The -- line is an SQL comment.
            string vSQL = @"
SELECT TOP 100 PERCENT *
    FROM tsbPayee A
    WHERE 1 = 1
    --AND (A.{@Key} = @{@Key} OR {@Key} IS NULL)
	AND (A.tsbPayeeNo = @tsbPayeeNo OR @tsbPayeeNo IS NULL)
AND (A.tsbPayeeKind = @tsbPayeeKind OR @tsbPayeeKind IS NULL)

    ORDER BY  A.tsbPayeeNo ,A.tsbPayeeKind             --A.{@Key}
";
            return vSQL;
        }

        protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
        {
            string vSQL = @"
SELECT TOP 100 PERCENT *
    FROM tsbPayee A
    WHERE 1 = 1
    ORDER BY   A.tsbPayeeNo ,A.tsbPayeeKind       
";
            // The base text has no filter; SelectExtension combines it with the caller's select,
            // where and order pieces.
            return vSQL.SelectExtension(pSELECT, pWHERE, pORDER);
        }



        protected override string InsertSQL()
        {
            // Columns and parameters pair up by position, eleven each.
            string vSQL = @"
INSERT INTO tsbPayee
    ( tsbPayeeNo,
tsbPayeeKind,
tsbYear,
tsbPayeeName,
tsbPayeeRoleNo,
tsbPayeePropertyNo,
tsbCityID,
tsbCityAreaNo,
CreateDate,
StopFlag,
StopDate
)
VALUES
    (@tsbPayeeNo,
@tsbPayeeKind,
@tsbYear,
@tsbPayeeName,
@tsbPayeeRoleNo,
@tsbPayeePropertyNo,
@tsbCityID,
@tsbCityAreaNo,
@CreateDate,
@StopFlag,
@StopDate
)
";
            return vSQL;
        }

        protected override string DeleteSQL(string pWHERE)
        {
            // Same null-skipping key filter as SelectSQL, then pWHERE goes to DeleteSqlExtension.
            string vSQL = @"
DELETE A
    FROM tsbPayee A
    WHERE 1 = 1
	AND (A.tsbPayeeNo = @tsbPayeeNo OR @tsbPayeeNo IS NULL)
AND (A.tsbPayeeKind = @tsbPayeeKind OR @tsbPayeeKind IS NULL)

";
            return vSQL.DeleteSqlExtension(pWHERE);
        }

        protected override string UpdateSQL(string pSET, string pWHERE)
        {
            // The SET list reuses the key parameters the WHERE matches on, so a row matched on
            // both keys keeps its keys. The other nine columns are all overwritten.
            string vSQL = @"
UPDATE A
    SET tsbPayeeNo = @tsbPayeeNo,
tsbPayeeKind = @tsbPayeeKind,
tsbYear = @tsbYear,
tsbPayeeName = @tsbPayeeName,
tsbPayeeRoleNo = @tsbPayeeRoleNo,
tsbPayeePropertyNo = @tsbPayeePropertyNo,
tsbCityID = @tsbCityID,
tsbCityAreaNo = @tsbCityAreaNo,
CreateDate = @CreateDate,
StopFlag = @StopFlag,
StopDate = @StopDate

    FROM tsbPayee A
    WHERE 1 = 1
	AND (A.tsbPayeeNo = @tsbPayeeNo OR @tsbPayeeNo IS NULL)
AND (A.tsbPayeeKind = @tsbPayeeKind OR @tsbPayeeKind IS NULL)

";
            return vSQL.UpdateSqlExtension(pSET, pWHERE);
        }






    }





}
