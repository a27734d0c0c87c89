/*
 * The tag file class for this driver. It provides the OMR_ETIP data-type catalogue and reports
 * that tags carry no scope information. A static list, used by IsNonSupportedDataType, marks the
 * type names POINTER and WSTRING as unsupported by exact, case-sensitive comparison. The class
 * also stores an initial model number through OMR_ETIP_SetInitModel, and it caches the base
 * class's DriverAPIs object the first time GetDriverAPIs is called.
 */
using System;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.OMR_ETIP.TagDataEnhanced
{
    /// <summary>
    /// EtherNet/IPドライバのタグファイルクラス
    /// </summary>
    public class OMR_ETIP_TagFile : TagFile
    {
        /// <summary>
        /// 非サポートデータタイプリスト
        /// </summary>
        public static string[] NonSupportedDataTypes = new string[] {
            "POINTER",                  //サポートしていませんので除外
            "WSTRING"};                 //サポートしていませんので除外

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="UseUnicode">true:Unicodeを使用する false:Unicodeを使用しない</param>
        public OMR_ETIP_TagFile(bool UseUnicode)
            : base(UseUnicode)
        {
        }

        /// <summary>
        /// Stays null until GetDriverAPIs is called, and is then reused.
        /// </summary>
        private IDriverAPIs _DrvAPIs;

        /// <summary>
        /// ドライバーが持つTagDataTypeクラスのインスタンスを生成する
        /// </summary>
        public override TagDataType NewTagDataTypeHelper()
        {
            // Each call creates a new catalogue that uses this file's Unicode setting.
            return new OMR_ETIP_TagDataType(this.IsUseUnicodeString);
        }


        /// <summary>
        /// Stays at zero until OMR_ETIP_SetInitModel sets it.
        /// </summary>
        private Int32 m_InitModel;

        /// <summary>
        /// 新規ファイル生成時の初期化設定を保存する処理
        /// </summary>
        public void OMR_ETIP_SetInitModel(Int32 InitModel)
        {
            // The value is stored without any range check.
            m_InitModel = InitModel;
        }

        /// <summary>
        /// スコープ情報（グローバルタグかローカルタグか）を持つドライバか判定する
        /// </summary>
        public override bool IsSuportScopeInfo
        {
            // A constant false, which is why the edit control hides its scope fields.
            get
            {
                //スコープ情報を持たない
                return false;
            }
        }

        /// <summary>
        /// 指定されたデータタイプの名称が、対象ドライバーにおいてサポートしていないか確認する
        /// </summary>
        /// <param name="DataTypeName">取得したいデータタイプの名称</param>
        /// <returns>Return：true 非サポート false サポートしている</returns>
        public static bool IsNonSupportedDataType(string DataTypeName)
        {
            // The list is public and static, so any change a caller makes to it affects every
            // check.
            foreach (string Name in NonSupportedDataTypes)
            {
                if (DataTypeName == Name)
                {
                    // The match is exact; "wstring" or a null name does not match and returns
                    // false.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// DriverAPIsクラスのインスタンスを返す
        /// </summary>
        private IDriverAPIs GetDriverAPIs()
        {
            // DriverAPIsのインスタンスが取得されていない場合は取得する。
            if (_DrvAPIs == null)
                _DrvAPIs = DriverAPIs;

            // After the first call this returns the cached object, even if the base property would
            // return something different later.
            return _DrvAPIs;
        }
    }
}
