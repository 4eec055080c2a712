using System;
using System.ComponentModel;


namespace DaldaTra.SQL
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class clsTextFileFieldDefinition : ExpandableObjectConverter
    {
        private string _definition = string.Empty;

        // Allows disabling import of files into staging tables
        // when it is already done with BCP (and we do not need another import)
        [ReadOnly(true)]
        public bool IsLoad { get; set; } = true;

        // name of field
 
        public string Name { get; } = string.Empty;
        // datatype of field
        public string Datatype { get; } = string.Empty;
        // the field is nullable?
        public bool IsNullable { get; } = true;

        // date format if the field is a date - we need to parse accordingly
        public string DateFormat { get; } = string.Empty;
        // if the field is null, the null value, null value needs to be recognized
        public string NullValue { get; } = string.Empty;

        /// <summary>
        /// The definition is a set of name=value pairs separated by semicolons, for example
        /// "name=Id;type=int;start=1;length=5". Property names ignore case and surrounding spaces,
        /// and names that are not recognised are skipped.
        /// </summary>
        public clsTextFileFieldDefinition(string definition)
        {
            _definition = definition;
            string[] nvp;
            string[] words = _definition.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string word in words)
            {
                // A value that contains '=' splits into more than two parts and is rejected, so
                // values cannot hold '='.
                nvp = word.Split(new char[] { '=' });
                if (nvp.Length != 2)
                    throw new Exception("Invalid field definition: " + definition + Environment.NewLine + "Should be a list of properties expressed as semicolon-delimited name-value pairs.");

                switch (nvp[0].ToLower().Trim())
                {
                    case "name":
                        Name = nvp[1].Trim();
                        break;
                    case "type":
                        Datatype = nvp[1].Trim();
                        break;
                    case "start":
                        // int.Parse throws on a value that is not a number. If the start or length
                        // property is left out, it stays 0.
                        Start = int.Parse(nvp[1].Trim());
                        break;
                    case "length":
                        Length = int.Parse(nvp[1].Trim());
                        break;
                    case "dateformat":
                        DateFormat = nvp[1].Trim();
                        break;
                    case "nullvalue":
                        NullValue = nvp[1].Trim();
                        break;
                    case "nulls":
                        // nulls must be true or false, in any letter case; any other value throws.
                        nvp[1] = nvp[1].Trim().ToLower();
                        if (nvp[1] == "true")
                            IsNullable = true;
                        else if (nvp[1] == "false")
                            IsNullable = false;
                        else
                            throw new Exception("Invalid field definition: " + definition + Environment.NewLine + "nulls property value should be either True or False.");
                        break;
                }
                // Both flags are set again after every pair, so they end up matching the final
                // DateFormat and NullValue.
                IsNullValueDefined = NullValue.Length > 0;
                IsDateFormatDefined = DateFormat.Length > 0;
            }
        }

        // definition string itself
        public string Definition { get { return (_definition); } }

        public bool IsDateFormatDefined { get; }
        public bool IsNullValueDefined { get; }

        public int Start { get; }
        public int Length { get; }

    } // end of class
} // end of namespace
