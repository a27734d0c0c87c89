using System;
using System.Text;
using System.IO.Ports;
using System.Data;
using System.Resources;
using System.Reflection;

namespace BradeVel.Drivers.OMR_ETIP
{
    namespace TagDataEnhanced
    {
        /// <summary>
        /// This RETURN_CODE containts all previously define return codes for each action when importing tags.
        /// </summary>
        public class RETURN_CODE
        {
            /// <summary>
            /// This code signifies a successfull operation.
            /// </summary>
            public const Int32 SUCCESS = 0;

            /// <summary>
            /// This code signifies a cancelled import.
            /// </summary>
            public const Int32 CANCEL = 1;

            /// <summary>
            /// The file is not valid, is a plain text file or is missing a part of the info.
            /// </summary>
            public const Int32 ERROR = -1;

            /// <summary>
            /// This error code is kept for the theorethical case that the DLL is not found.
            /// </summary>
            public const Int32 DLL_NOT_FOUND = -2;
        }

        /// <summary>
        /// This class stores the definition for the OMR_ETIP driver.
        /// </summary>
        public class OMR_ETIPDef
        {
            /// <summary>
            /// Tag file extension (CSV).
            /// </summary>
            public static readonly string OMR_ETIP_FILE_EXTENSION = ".csv";

            /// <summary>
            /// Import File Types
            /// </summary>
            public enum IMPORT_FILE_TYPE : ushort
            {
                /// <summary>
                /// tags from a CSV(Comma Delimited) Clipboard Text
                /// </summary>
                GLOBAL_VARS_CLIPBOARD = 0,
                /// <summary>
                /// tags from a CSV (Comma Delimited) file.
                /// </summary>
                GLOBAL_VARS_CSV_FILE,
            }

            /// <summary>
            /// This enum represents the 3 possible options when managing the tag names.
            /// </summary>
            public enum TagNameTypes
            {
                /// <summary>
                /// Common pattern for validating a tag.
                /// </summary>
                NAME_TAG = 0,

                /// <summary>
                /// Data Types name pattern, special characters and the underscore are allowed here.
                /// </summary>
                NAME_DATATYPE = 1,

                /// <summary>
                /// Scope name pattern, this has no requirements for length, so can be empty.
                /// </summary>
                NAME_SCOPE = 2,
            };

            /// <summary>
            /// This function returns the resource manager for this driver.
            /// </summary>
            /// <returns> the resource manager for this driver.</returns>
            public static ResourceManager GetResourceMgr()
            {
                // The base name is built from this class's namespace, so moving the class to
                // another namespace breaks the lookup of the TagDataString resources.
                return new ResourceManager(string.Format("{0}.TagDataString", typeof(OMR_ETIPDef).Namespace),
                                            Assembly.GetExecutingAssembly());
            }

            /// <summary>
            /// Returns a given string.
            /// </summary>
            /// <param name="name">A topic to be returned.</param>
            /// <returns>The string for the tag.</returns>
            public static string GetString(string name)
            {
                // A new ResourceManager is built on every call; a missing key comes back as null.
                return GetResourceMgr().GetString(name);
            }

            /// <summary>
            /// Used to verify the validity format of an IEC name.
            /// </summary>
            /// <param name="strName">Tag Name to be validated.</param>
            /// <param name="MaxNameLength">Maximum name length.</param>
            /// <param name="Type">The type of IEC name.</param>
            /// <returns>true if the name syntax  is valid; false otherwise.</returns>
            public static bool IsValidIECNames(string strName, int MaxNameLength, TagNameTypes Type, bool IsUseUnicodeString)
            {
                // Length is checked before any pattern, and only scope names may be empty; a
                // MaxNameLength of zero rejects every non-empty name.
                if (strName == null || (strName.Length <= 0 && Type != TagNameTypes.NAME_SCOPE) || strName.Length > MaxNameLength)
                    return false;

                //We can have an empty string, this is when we only clean up scope (no scope is left)
                if (Type == TagNameTypes.NAME_SCOPE && strName.Length == 0)
                    return true;

                //General pattern:
                //it must start with a letter or underscore
                System.Text.RegularExpressions.Regex objRe = new System.Text.RegularExpressions.Regex("^[a-zA-Z_]");
                // Anchored only at the start, so this checks the first character alone; the rest
                // is checked below.
                System.Text.RegularExpressions.Match objMatch = objRe.Match(strName);
                if (!objMatch.Success)
                    return false;

                if (!IsUseUnicodeString)
                {
                    // Without Unicode strings, any character from 0x80 to 0xFF is refused, while
                    // characters above 0xFF still pass this check.
                    objRe = new System.Text.RegularExpressions.Regex("[\\x80-\\xFF]");
                    objMatch = objRe.Match(strName);
                    if (objMatch.Success)
                        return false;
                }

                //Scope: special chars and underscore
                switch (Type)
                {
                    // Unsupported data type names are refused before the character check, so they
                    // fail even when their characters are allowed.
                    case TagNameTypes.NAME_DATATYPE:
                        //Type name, what is not suported is ignored anyway.
                        if (OMR_ETIP_TagFile.IsNonSupportedDataType(strName))
                            return false;

                        //Only letters, digits, whitespace and []_,.()-+ are allowed
                        objRe = new System.Text.RegularExpressions.Regex("_?[^\\d\\w\\s\\[\\]\\,\\.\\(\\)\\-\\+]+");
                        // Any run of characters outside letters, digits, whitespace and []_,.()-+
                        // makes the name invalid.
                        objMatch = objRe.Match(strName);
                        if (objMatch.Success)
                            return false;
                        break;

                    case TagNameTypes.NAME_TAG:
                    // Tag and scope names share one rule: letters, digits and underscore only, so
                    // "Tag.A" or "Arr[1]" fails here.
                    case TagNameTypes.NAME_SCOPE:
                        //Tag, special chars and underscore
                        objRe = new System.Text.RegularExpressions.Regex("_?[^\\d\\w]+");
                        objMatch = objRe.Match(strName);

                        if (objMatch.Success)
                            return false;

                        break;
                }

                // Any other TagNameTypes value passes after the common start and range checks.
                return true;
            }
        }
    }
}
