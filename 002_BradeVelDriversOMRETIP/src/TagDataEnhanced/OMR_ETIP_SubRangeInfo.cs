/*
 * Subrange type rules for this driver: which base types a subrange may use and the value limits of
 * each. IsSupportSubrangeBaseDataType allows six integer types (BYTE, SINT, WORD, INT, DWORD,
 * DINT), rejects REAL, WSTR, USERDEF and LREAL, and leaves every other type id to the base class.
 * GetRange runs that check first and then fills inclusive minimum and maximum values as decimals.
 * For an id the base class supports but this switch does not list, it returns the base class's
 * range. Using decimal lets unsigned 32-bit limits such as 4294967295 fit alongside negative
 * signed limits.
 */
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.Def;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced
{
    /// <summary>
    /// OMR_ETIP_SUBRANGEの情報クラス
    /// </summary>
    public class OMR_ETIP_SubRangeInfo : SubRangeInfo
    {
        /// <summary>
        /// 指定されたデータタイプがサブレンジデータタイプの
        /// ベースデータタイプとしてサポートしているかを判定する
        /// </summary>
        /// <param name="id">指定データタイプのタイプID</param>
        /// <returns>真：指定されたデータタイプがサブレンジデータタイプの
        /// ベースデータタイプとしてサポートしている</returns>
        /// 偽：指定されたデータタイプがサブレンジデータタイプの
        /// ベースデータタイプとしてサポートしていない
        public override bool IsSupportSubrangeBaseDataType(TypeID id)
        {
            // The switch always sets this variable on every path before it is returned.
            bool RetVal = false;

            switch (id)
            {
                // サポートしているIEC1131で定義された整数型
                case TypeID.BYTE:
                // BYTE, SINT, WORD, INT, DWORD and DINT are the integer types allowed without
                // asking the base class.
                case TypeID.SINT:
                case TypeID.WORD:
                case TypeID.INT:
                case TypeID.DWORD:
                case TypeID.DINT:
                    RetVal = true;
                    break;
                //下記のTypeIDは、サブレンジ型においてベースデータ型として
                //サポートしていない
                case TypeID.REAL:
                // These four are rejected here, whatever the base class would decide for them.
                case TypeID.WSTR:
                case TypeID.USERDEF:
                case TypeID.LREAL:
                    RetVal = false;
                    break;

                default:
                    // Any type id not listed above gets the base class's answer.
                    RetVal = base.IsSupportSubrangeBaseDataType(id);
                    break;
            }

            return RetVal;
        }

        /// <summary>
        /// 指定されたID分の値の範囲を返却します。
        /// 範囲の最下限で帰ってきた値は含まれます。
        /// 範囲の最上限で帰ってきた値は含まれます。
        /// </summary>
        /// <param name="id">範囲を求めたいデータの型ID</param>
        /// <param name="MinLowRange">範囲の最下限格納用</param>
        /// <param name="MaxHighRange">範囲の最上限格納用</param>
        /// <returns>真:範囲をサポートしているデータ型ID、偽:範囲がないデータ型ID</returns>
        public override bool GetRange(TypeID id, out decimal MinLowRange, out decimal MaxHighRange)
        {
            // Both out values start at zero so that the unsupported case below still returns
            // defined values.
            MinLowRange = (decimal)0;
            MaxHighRange = (decimal)0;

            // データタイプIDが不正な場合 (false)
            if (IsSupportSubrangeBaseDataType(id) == false)
            {
                // Unsupported ids return false with both limits at zero.
                return false;
            }

            bool RetVal = true;

            switch (id)
            {
                case TypeID.SINT:
                    // Signed 8-bit range, for example SINT gives -128..127.
                    MinLowRange = (decimal)-128;
                    MaxHighRange = (decimal)127;
                    break;
                case TypeID.DWORD:
                    // Unsigned 32-bit range, 0..4294967295, which does not fit in int but does fit
                    // in decimal.
                    MinLowRange = (decimal)0x00000000;
                    MaxHighRange = (decimal)0xFFFFFFFF;
                    break;
                case TypeID.DINT:
                    // Signed 32-bit range, -2147483648..2147483647.
                    MinLowRange = (decimal)int.MinValue;
                    MaxHighRange = (decimal)int.MaxValue;
                    break;
                case TypeID.WORD:
                    // Unsigned 16-bit range, 0..65535.
                    MinLowRange = (decimal)0x0000;
                    MaxHighRange = (decimal)0xFFFF;
                    break;
                case TypeID.INT:
                    // Signed 16-bit range, -32768..32767.
                    MinLowRange = (decimal)-32768;
                    MaxHighRange = (decimal)32767;
                    break;
                case TypeID.BYTE:
                    // Unsigned 8-bit range, 0..255.
                    MinLowRange = (decimal)0x00;
                    MaxHighRange = (decimal)0xFF;
                    break;

                default:
                    // Reached only for ids that the base class accepts as subrange bases but this
                    // switch does not list; both the limits and the return value come from the
                    // base class.
                    return base.GetRange(id, out MinLowRange, out MaxHighRange);
            }

            // True for all six integer types handled above.
            return RetVal;
        }

        /// <summary>
        /// The Unicode setting is passed to the base class unchanged.
        /// </summary>
        public OMR_ETIP_SubRangeInfo(bool UseUnicode)
            : base(UseUnicode)
        {
        }

    }

}
