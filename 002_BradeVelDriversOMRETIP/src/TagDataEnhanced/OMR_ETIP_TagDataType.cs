/*
 * The data-type catalogue for this driver. It decides which basic and user-defined type names are
 * allowed, how type names are validated and which helper classes handle subranges, structures and
 * arrays. The factory overrides create the OMR_ETIP variants, and each one receives this
 * instance's IsUseUnicodeString value, so the Unicode setting stays the same across every object
 * it creates. Basic types are limited to twelve IEC names; TIME_OF_DAY, DATE_AND_TIME and any
 * unknown name are refused. User-defined types may be based only on ARRAY, STRUCT or STRING.
 * String size is left unlimited by returning uint.MaxValue.
 */
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced
{
    /// <summary>
    /// OMRETIP Tagデータタイプクラス
    /// </summary>
    public class OMR_ETIP_TagDataType : TagDataType
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="UseUnicode">Unicode判定</param>
        public OMR_ETIP_TagDataType(bool UseUnicode)
            : base(UseUnicode)
        {

        }

        /// <summary>
        /// ストリングの可能な最大データサイズ（文字数）
        /// </summary>
        /// <returns>可能な最大データサイズ（文字数）</returns>
        public override uint GetMaxDataSize4String()
        {
            // Returning the largest uint means this class sets no maximum string length.
            return uint.MaxValue;
        }

        /// <summary>
        /// 指定文字列が有効な識別子かを判定
        /// </summary>
        /// <param name="strName">判定対象の文字列</param>
        /// <param name="MaxNameLength">有効な文字数</param>
        /// <returns>真：有効な文字列 偽：無効な文字列</returns>
        public override bool IsValidName(string strName, int MaxNameLength)
        {
            // The MaxNameLength argument is not used; the limit is always 255, with the data-type
            // naming rule and this instance's Unicode setting.
            return OMR_ETIPDef.IsValidIECNames(strName,
                                255,
                                OMR_ETIPDef.TagNameTypes.NAME_DATATYPE,
                                this.IsUseUnicodeString);
        }

        /// <summary>
        /// サポートしている基本データタイプかを判定する
        /// </summary>
        /// <param name="typename">判定を求めたいデータタイプの名称</param>
        /// <returns>真：サポートしている 偽：サポートしていない</returns>
        protected override bool IsSupportBasicDataType(string typename)
        {
            // The switch compares exact strings, so the check is case-sensitive and "int" is not
            // the same as "INT".
            switch (typename)
            {
                // These twelve names are the only basic types accepted.
                case "BOOL":
                case "BYTE":
                case "SINT":
                case "WORD":
                case "UINT":
                case "DINT":
                case "REAL":
                case "USINT":
                case "DWORD":
                case "UDINT":
                case "LREAL":
                case "INT":
                    return true;
                // These two labels lead to the same break as default, so they are refused like any
                // unknown name.
                case "TIME_OF_DAY":    //TOD型はサポートしていません
                case "DATE_AND_TIME":  //DT型はサポートしていません
                default:
                    break;
            }
            return false;

        }

        /// <summary>
        /// OMR_ETIP_SubRangeInfoインスタンス返却用メソッド
        /// </summary>
        /// <returns>生成したOMR_ETIP_SubRangeInfoインスタンス</returns>
        protected override BaseSubDataType NewSubRangeInfoHelper()
        {
            // Gives the subrange helper the driver's base-type list and value ranges.
            return new OMR_ETIP_SubRangeInfo(this.IsUseUnicodeString);
        }


        /// <summary>
        /// サポートしているユーザー定義の基となるデータタイプかを判定する
        /// </summary>
        /// <param name="typename">判定を求めたいデータタイプの名称</param>
        /// <returns>真：サポートしている 偽：サポートしていない</returns>
        protected override bool IsSupportUserDefinedBasementDataType(string typename)
        {
            // Only ARRAY, STRUCT and STRING can be bases for user-defined types.
            switch (typename)
            {
                case "ARRAY":
                case "STRUCT":
                case "STRING":
                    return true;
                // ENUM, POINTER and SUBRANGE all fall through to false.
                case "ENUM":
                case "POINTER": //サポートしていません
                case "SUBRANGE":
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// OMR_ETIP_StructureInfoインスタンス返却用メソッド
        /// </summary>
        /// <returns>生成したOMR_ETIP_StructureInfoインスタンス</returns>
        protected override BaseSubDataType NewStructureInfoHelper()
        {
            // Gives structure definitions the driver's member-count and member-name checks.
            return new OMR_ETIP_StructureInfo(this.IsUseUnicodeString);
        }


        /// <summary>
        /// OMR_ETIP_ArrayInfoインスタンス返却用メソッド
        /// </summary>
        /// <returns>生成したOMR_ETIP_ArrayInfoインスタンス</returns>
        protected override BaseSubDataType NewArrayInfoHelper()
        {
            // Gives array definitions the driver's 0..65535 dimension-bound check.
            return new OMR_ETIP_ArrayInfo(this.IsUseUnicodeString);
        }

        /// <summary>
        /// OMR_ETIP_TagDataTypeインスタンス返却用メソッド
        /// </summary>
        /// <returns>生成したOMR_ETIP_TagDataTypeインスタンス</returns>
        protected override TagDataType NewTagDataTypeHelper()
        {
            // Creates a new instance of this same class, so copies keep the driver's rules and
            // Unicode setting.
            return new OMR_ETIP_TagDataType(this.IsUseUnicodeString);
        }
    }

}
