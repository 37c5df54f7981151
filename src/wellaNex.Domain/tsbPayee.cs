/*
 * Represents the payee entity as a mutable object whose properties each wrap a private field with
 * a bare getter and setter, so values are stored and returned exactly as given. It is marked
 * Serializable, and field-based serializers write the private fields by name, so renaming one
 * changes the serialized shape. It carries the same members with the same types as tsbPayeeDTO.
 */
using System;

namespace wellaNex.Domain
{
    /// <summary>
    /// tsbPayee 實體類
    /// </summary>
    [Serializable]
    public class tsbPayee
    {
        /// <summary>
        /// No value is generated or checked here; a new instance has a null number until one is
        /// assigned.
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

        /// <summary>
        /// Stored as free text with no format or length check.
        /// </summary>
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

        /// <summary>
        /// Nullable, so an unset creation time is null rather than DateTime.MinValue; nothing here
        /// fills it in automatically.
        /// </summary>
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
        /// Typed as a string rather than a bool, so it accepts any text, and no check ties it to
        /// StopDate below.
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
