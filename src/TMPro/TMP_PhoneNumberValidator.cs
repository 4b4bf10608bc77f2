/*
 * Input validator that rejects any non-digit and otherwise appends the digit to the end of the
 * text. It adds "(", ") " and "-" separators according to the current length and moves the caret
 * past what was added. The loop visits every index up to the text length, but only the case equal
 * to the length appends; earlier cases just reassign pos, so the last case reached sets the caret.
 */
namespace TMPro
{
    /// <summary>
    /// Custom Input Validator to validate entry of phone numbers, "(###) ###-#### #####" where # represents numbers 0 - 9
    /// </summary>
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        /// <summary>
        /// text and pos are ref parameters, so the appended characters and the moved caret are
        /// written back to the caller.
        /// </summary>
        public override char Validate(ref string text, ref int pos, char ch)
        {
            UnityEngine.Debug.Log("Trying to validate...");

            if (ch < '0' || ch > '9') return (char)0; // Make sure only numeric values are entered.

            int length = text.Length; // Get length of the input text

            // The loop runs length + 1 times so that case i == length is reached; on empty text it
            // runs once and only case 0 fires.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    // On empty text, '5' becomes "(5" and pos 2.
                    case 0:
                        if (i == length)
                            text += "(" + ch;

                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text += ch;

                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text += ch;

                        pos = 3;
                        break;
                    // Text "(12" has length 3, so '3' gives "(123) " and the caret jumps to 6,
                    // past the bracket and the space.
                    case 3:
                        if (i == length)
                            text += ch + ") ";

                        pos = 6;
                        break;
                    // Length 4 means "(123" with no bracket, so ") " is added before the digit.
                    case 4:
                        if (i == length)
                            text += ") " + ch;

                        pos = 7;
                        break;
                    // Length 5 means the text ends at ")" with no space, so a space is added
                    // first.
                    case 5:
                        if (i == length)
                            text += " " + ch;

                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text += ch;

                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text += ch;

                        pos = 8;
                        break;
                    // Text "(123) 45" has length 8, so '6' gives "(123) 456-" and pos 10.
                    case 8:
                        if (i == length)
                            text += ch + "-";

                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text += "-" + ch;

                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text += ch;

                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text += ch;

                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text += ch;

                        pos = 13;
                        break;
                    // Past 13 characters no case matches the length, so the digit is not appended,
                    // yet pos is left at 14 and ch is still returned.
                    case 13:
                        if (i == length)
                            text += ch;

                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }

}
