/*
 * Holds one patient record of ID, surname, first name and birthday. Fields are filled one at a
 * time through SetValue, which accepts either the property name or a four-digit code, and are read
 * back by name through GetValue.
 */
using System;
using System.Globalization;

namespace BarcodeDuplicator
{
    internal class FileContent
    {
        public string PatID { get; private set; }
        public string Surname { get; private set; }
        public string Firstname { get; private set; }
        public DateTime? Birthday { get; private set; }

        /// <summary>
        /// SetValue never clears a field, so earlier values stay until this resets all four.
        /// </summary>
        public void SetAllToNull()
        {
            PatID = null;
            Surname = null;
            Firstname = null;
            Birthday = null;
        }

        public object GetLastValue()
        {
            return FileContentName.Birthday;
        }

        public string GetFileContentName()
        {
            return "FileContent";
        }

        /// <summary>
        /// Unknown names and unset fields both yield null, and Birthday comes back as a boxed
        /// DateTime or null.
        /// </summary>
        public object GetValue(string name)
        {
            switch (name)
            {
                case "PatID":
                    return PatID;

                case "Surname":
                    return Surname;

                case "Firstname":
                    return Firstname;

                case "Birthday":
                    return Birthday;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Null or whitespace values and unrecognised names are ignored, so the field keeps its
        /// value; e.g. SetValue("3101", "Smith") sets Surname.
        /// </summary>
        public void SetValue(string name, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                switch (name)
                {
                    case "PatID":
                    case "3000":
                        PatID = value;
                        break;

                    case "Surname":
                    case "3101":
                        Surname = value;
                        break;

                    case "Firstname":
                    case "3102":
                        Firstname = value;
                        break;

                    case "Birthday":
                    case "3103":
                        DateTime date;
                        // The value must match ConfigXML.DateStructure exactly; if parsing fails,
                        // Birthday keeps its previous value.
                        if (DateTime.TryParseExact(value, ConfigXML.DateStructure, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                            Birthday = date;
                        break;
                }
            }
        }
    }
}
