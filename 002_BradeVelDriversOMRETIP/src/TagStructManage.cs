using System;

namespace BradeVel.Drivers.OMR_ETIP
{
    /// <summary>
    /// This class stores utilities related to structures and arrays.
    /// </summary>
    public class TagStructManage
    {
        /// <summary>
        /// Returns the member after the last array index: "Struc.Arr[1].member" gives ".member"
        /// with its leading dot, "Structure.Array[1]" gives "Array[1]", anything else comes back
        /// unchanged.
        /// </summary>
        public static string GetMemberName(string input)
        {
            int indx = input.LastIndexOf(']');
            if (indx != -1)
            {
                //First case: Structure.Array[1], thus this ends with ']'
                if (indx == (input.Length - 1))
                {

                    int indmember = input.LastIndexOf('.');
                    indx = input.LastIndexOf('[');

                    // The dot must come before the last '[' so that a dot inside the index, as in
                    // "A[1.2]", is not taken as a member separator.
                    if (indmember != -1 && indmember < indx)
                        return input.Substring(indmember + 1, input.Length - indmember - 1);
                }
                //Second case: Struc.Structarray[1].member, then the character at the lastindexed+1 is '.'
                else if (input[indx + 1] == '.')
                    return input.Substring(indx + 1, input.Length - indx - 1);
            }

            return input;
        }

        /// <summary>
        /// Cuts at the last '[', so "S.Arr[1].x" gives "S.Arr" and the trailing member is dropped
        /// too.
        /// </summary>
        public static string GetStructName(string input)
        {
            int indx = input.LastIndexOf('[');
            if (indx != -1)
                return input.Substring(0, indx);

            return input;
        }

        public static bool IsStructureArray(string input)
        {
            //dt.sensor[1].name ->returns TRUE;  [1].name -> returns TRUE;
            int indx = input.LastIndexOf(']');
            // When no ']' exists, indx is -1 and the check falls through to input[0] being '.', so
            // ".name" also counts as a structure array.
            if (indx < input.Length - 1 && input[indx + 1] == '.')
            {
                input = input.Substring(indx + 2, input.Length - indx - 2);
                // Only a single member level after the index qualifies; "a[1].b.c" returns false.
                if (input.LastIndexOf('.') == -1)
                    return true;
            }

            return false; 
        }

        /// <summary>
        /// This function truncates the last index if this is a number.
        /// </summary>
        /// <param name="input">The text to be tested.</param>
        /// <returns>Truncated text: "MyTag.Reading.1"=>"MyTag.Reading".</returns>
        public static string TruncateIfLastPartIsNumber(string input)
        {
            if (String.IsNullOrEmpty(input))
                return input;

            int indx = input.LastIndexOf('.');

            //Not found, or it does but it is the last character.
            if (indx == -1 || indx == (input.Length - 1))
                return input;

            // Only a whole run of digits after the last dot counts, so "Tag.1a" and "Tag.-1" stay
            // untouched.
            if (System.Text.RegularExpressions.Regex.IsMatch(input.Substring(indx + 1), "^\\d+$"))
                return input.Substring(0, indx);

            return input;
        }

        /// <summary>
        /// This function gets the last index if this is a number.
        /// </summary>
        /// <param name="input">The text to be tested.</param>
        /// <returns>Truncated text: "MyTag.Reading.1" => "1"; "abc.25"=>25</returns>
        public static string GetLastPartIsNumber(string input)
        {
            if (String.IsNullOrEmpty(input))
                return input;

            int indx = input.LastIndexOf('.');

            //Not found, or it does but it is the last character.
            if (indx == -1 || indx == (input.Length - 1))
                return input;

            if (System.Text.RegularExpressions.Regex.IsMatch(input.Substring(indx + 1), "^\\d+$"))
                return input.Substring(indx + 1);

            // A non-numeric last part yields "0", while no dot at all or a trailing dot returns
            // the input itself.
            return "0";
        }  
    }
}
