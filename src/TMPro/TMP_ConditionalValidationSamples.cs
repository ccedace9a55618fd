/*
 * Two input validators for TextMesh Pro fields. Each receives the current text, caret position and
 * typed character, writes the result back through the ref parameters, and returns the character,
 * or (char)0 to reject it. The digit validator appends any digit; the phone validator builds a
 * pattern like (555) 555-5555.
 */
using UnityEngine;
using UnityEngine.Serialization;


namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom implementation of a numeric box.    
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Only ASCII digits pass: the validator keeps the text, as the phone one does, and pos
            // moves past the accepted character; (char)0 rejects the input.
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }

    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom implementation of a numeric box.    
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Non-digits are rejected before the text or caret is touched.
            if (ch < '0' || ch > '9')
                return (char)0;

            int length = text.Length;

            // The loop runs up to i = length, but only the case equal to the current length
            // appends. Earlier cases just overwrite pos, so the last matching case decides the
            // caret.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        // Each case formats the digit typed when the text has i characters, adding
                        // any separator due there: "(" at 0, ") " after the third digit and "-"
                        // after the sixth.
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text = text + ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text = text + ch;
                        pos = 3;
                        break;
                    case 3:
                        if (i == length)
                            text = text + ch + ") ";
                        pos = 6;
                        break;
                    // Lengths 4, 5 and 9 cover text that lacks a separator, so "(555" gets ") "
                    // before the new digit.
                    case 4:
                        if (i == length)
                            text = text + ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text = text + " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text = text + ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text = text + ch;
                        pos = 8;
                        break;
                    case 8:
                        if (i == length)
                            text = text + ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text = text + "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text = text + ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text = text + ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text = text + ch;
                        pos = 13;
                        break;
                    case 13:
                        // Traced from empty, the text becomes "(5", "(55", "(555) ", "(555) 5" and
                        // so on up to 14 characters. After that no case appends, pos stays 14 and
                        // the digit is still returned.
                        if (i == length)
                            text = text + ch;
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
