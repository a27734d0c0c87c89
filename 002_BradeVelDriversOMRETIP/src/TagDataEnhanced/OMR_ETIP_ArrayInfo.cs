/*
 * Array type information for this driver, which limits each array dimension's bounds to the range
 * 0 to 65535. The base ArrayInfo calls the ChkDimInfoBound hook for each dimension it checks.
 */
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced
{
    /// <summary>
    /// OMR_ETIP_ARRAYの情報クラス
    /// </summary>
    public class OMR_ETIP_ArrayInfo : ArrayInfo
    {
        /// <summary>
        /// 次元内容を取り出すArrayInfo.DimensionInfoの内容に対し、上下限値を判定
        /// </summary>
        /// <param name="dinfo">取り出したArrayInfo.DimensionInfo</param>
        /// <returns>真：すべての次元内容が有効（OK） 偽：次元内容に問題あり（NG）</returns>
        protected override bool ChkDimInfoBound(ArrayInfo.DimensionInfo dinfo)
        {
            // 下限が範囲外の場合False
            if ((dinfo.LowerBound < 0)
                || (65535 < dinfo.LowerBound))
            {
                // A negative lower bound or one above 65535 fails; for example 0 and 65535 pass,
                // while -1 and 65536 fail.
                return false;
            }
            // 上限が範囲外の場合False
            if ((dinfo.UpperBound < 0)
                || (65535 < dinfo.UpperBound))
            {
                // The upper bound gets the same 0..65535 test, with no check here that it is at
                // least the lower bound.
                return false;
            }

            // A dimension such as 10..0 also reaches this point, because each bound is checked
            // only against the fixed limits.
            return true;
        }

        /// <summary>
        /// The Unicode setting is handed to the base class unchanged.
        /// </summary>
        public OMR_ETIP_ArrayInfo(bool UseUnicode)
            : base(UseUnicode)
        {

        }
    }

}
