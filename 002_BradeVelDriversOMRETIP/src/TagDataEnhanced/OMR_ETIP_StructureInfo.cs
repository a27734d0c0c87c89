/*
 * Structure type information for this driver that validates its member list. IsValid requires
 * between 1 and 65535 members, checks each member name with the IEC tag-name rule (up to 255
 * characters, honoring the Unicode setting) and rejects repeated names. It stops at the first
 * failure, returns that error id and reports the member at fault through the out parameter, which
 * stays null for count errors and for success.
 */
using System;
using System.Collections;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced
{
    /// <summary>
    /// OMR_ETIP構造体の情報クラス
    /// </summary>
    public class OMR_ETIP_StructureInfo : StructureInfo
    {
        public OMR_ETIP_StructureInfo(bool UseUnicode)
            : base(UseUnicode)
        {

        }

        /// <summary>
        /// 構造体情報が有効かを判定する。
        /// </summary>
        /// <returns>Return 0：有効 0以外：無効</returns>
        public override uint IsValid(out TagInfo error_member)
        {
            // The out parameter must be assigned on every path; it stays null unless a particular
            // member is at fault.
            error_member = null;

            // メンバー数が0の場合、65535より大きい場合は、エラー
            if (MemberList.Count < 1
                || 65535 < MemberList.Count)
            {
                // An empty structure and one with 65536 or more members both fail before any name
                // is checked.
                return (uint)TagDef.TagErrorId.INVALID_STRUCTURE;
            }

            // Names seen so far; ArrayList.Contains does a linear scan, so the duplicate check
            // grows quadratically with the member count.
            ArrayList CheckList = new ArrayList();

            foreach (TagInfo Info in MemberList)
            {
                // メンバー名称のチェック
                if (OMR_ETIPDef.IsValidIECNames(Info.Name,
                                            255,
                                            OMR_ETIPDef.TagNameTypes.NAME_TAG,
                                            this.IsUseUnicodeString)
                    == false)
                {
                    // The name check runs before the duplicate check, so a name that is both
                    // invalid and repeated is reported as invalid.
                    error_member = Info;
                    return (uint)TagDef.TagErrorId.INVALID_MEMBER_NAME;
                }

                //メンバー名が重複しているか
                if (CheckList.Contains(Info.Name))
                {
                    // The member reported is the second occurrence; for members A, B, A it is the
                    // third entry.
                    error_member = Info;
                    return (uint)TagDef.TagErrorId.OVERLAPPING_MEMBER_NAME;
                }
                CheckList.Add(Info.Name);
            }

            // Reached only when every member name is valid and unique.
            return (uint)TagDef.TagErrorId.TAG_NO_ERROR;
        }
    }

    
}
