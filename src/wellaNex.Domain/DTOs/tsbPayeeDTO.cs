/*
 * Holds one payee record as a mutable set of properties, each a plain get/set pair over its own
 * private field with no validation, defaulting or cross-field checks. Being marked Serializable,
 * the whole object, including every private field, can be carried through .NET runtime
 * serialization. Its member names and types match the tsbPayee class one for one.
 */
using System;

namespace wellaNex.Domain.DTOs
{
    /// <summary>
    /// tsbPayeeDTO DTO 類別
    /// </summary>
    [Serializable]
    public class tsbPayeeDTO
    {
        /// <summary>
        /// Setters store whatever they receive, so null, empty or duplicate identifiers pass
        /// through unchanged; any uniqueness or format rule must be enforced by the caller.
        /// </summary>
        private string _tsbPayeeNo;
        /// <summary>
        /// 流水號
        /// </summary>
        public string tsbPayeeNo
        {
            get { return _tsbPayeeNo; }
            set { _tsbPayeeNo = value; }
        }

        private string _tsbPayeeKind;
        /// <summary>
        /// 受款人類別
        /// </summary>
        public string tsbPayeeKind
        {
            get { return _tsbPayeeKind; }
            set { _tsbPayeeKind = value; }
        }

        /// <summary>
        /// Nullable so that a missing year stays null instead of becoming 0; a new instance starts
        /// with null here.
        /// </summary>
        private int? _tsbYear;
        /// <summary>
        /// 年度
        /// </summary>
        public int? tsbYear
        {
            get { return _tsbYear; }
            set { _tsbYear = value; }
        }

        private string _tsbPayeeName;
        /// <summary>
        /// 受款人名稱
        /// </summary>
        public string tsbPayeeName
        {
            get { return _tsbPayeeName; }
            set { _tsbPayeeName = value; }
        }

        private string _tsbPayeeRoleNo;
        /// <summary>
        /// 人員代號
        /// </summary>
        public string tsbPayeeRoleNo
        {
            get { return _tsbPayeeRoleNo; }
            set { _tsbPayeeRoleNo = value; }
        }

        private string _tsbPayeePropertyNo;
        /// <summary>
        /// 單位代號
        /// </summary>
        public string tsbPayeePropertyNo
        {
            get { return _tsbPayeePropertyNo; }
            set { _tsbPayeePropertyNo = value; }
        }

        private string _tsbCityID;
        /// <summary>
        /// 縣市網代號
        /// </summary>
        public string tsbCityID
        {
            get { return _tsbCityID; }
            set { _tsbCityID = value; }
        }

        private string _tsbCityAreaNo;
        /// <summary>
        /// 區行政代號
        /// </summary>
        public string tsbCityAreaNo
        {
            get { return _tsbCityAreaNo; }
            set { _tsbCityAreaNo = value; }
        }

        private DateTime? _CreateDate;
        /// <summary>
        /// 建立日期
        /// </summary>
        public DateTime? CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        /// <summary>
        /// Kept independently of StopDate: setting one does not touch the other, so a flag with a
        /// null date, or a date with no flag, is possible unless callers set both together.
        /// </summary>
        private string _StopFlag;
        /// <summary>
        /// 註銷狀態
        /// </summary>
        public string StopFlag
        {
            get { return _StopFlag; }
            set { _StopFlag = value; }
        }

        private DateTime? _StopDate;
        /// <summary>
        /// 註銷日期
        /// </summary>
        public DateTime? StopDate
        {
            get { return _StopDate; }
            set { _StopDate = value; }
        }
    }
}
