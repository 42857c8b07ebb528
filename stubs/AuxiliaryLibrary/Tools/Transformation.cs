// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.Tools.Transformation, the
// conversions the opcode, device, calibration and profile classes call. Written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace AuxiliaryLibrary.Tools
{
    public static class Transformation
    {
        #region BCD and hex
        /// <summary>Two BCD digits to their value: 0x59 gives 59.</summary>
        public static byte BCD2Byte(byte BCD)
        {
            return (byte)((BCD >> 4) * 10 + (BCD & 0x0F));
        }

        /// <summary>A value from 0 to 99 to two BCD digits: 59 gives 0x59.</summary>
        public static byte IntToBCD(int Value)
        {
            if (Value < 0 || Value > 99)
                throw new ArgumentOutOfRangeException("Value", Value, "BCD holds 0 to 99");
            return (byte)(((Value / 10) << 4) | (Value % 10));
        }

        /// <summary>Two upper-case hex characters per byte, no separators.</summary>
        public static string ByteArrayToHexString(byte[] Data)
        {
            StringBuilder text = new StringBuilder(Data.Length * 2);
            foreach (byte b in Data)
                text.Append(b.ToString("X2"));
            return text.ToString();
        }

        /// <summary>The reverse of ByteArrayToHexString; the text must hold two hex characters per byte.</summary>
        public static byte[] HexStringToByteArray(string Hex)
        {
            if (Hex.Length % 2 != 0)
                throw new ArgumentException("A hex string needs two characters per byte", "Hex");
            byte[] data = new byte[Hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = byte.Parse(Hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return data;
        }
        #endregion

        #region Numbers and versions
        /// <summary>Writes the float as 4 little-endian bytes (the order BitConverter.ToSingle reads back) and moves Index on.</summary>
        public static void ConvertSingleToBytes(ref byte[] Report, ref int Index, float Value)
        {
            byte[] bytes = BitConverter.GetBytes(Value);
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            Array.Copy(bytes, 0, Report, Index, 4);
            Index += 4;
        }

        /// <summary>Reads a number typed as "12.5", "-1.2E-3" or "1,25E+2" (the user's culture first, then the invariant one).</summary>
        public static decimal ConvertFromExponentialNotationToDecimal(string Text)
        {
            decimal value;
            if (decimal.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return value;
            return decimal.Parse(Text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>Parses text into T with the user's culture, then the invariant one.</summary>
        public static T Parse<T>(string Text)
        {
            try
            {
                return (T)Convert.ChangeType(Text.Trim(), typeof(T), CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return (T)Convert.ChangeType(Text.Trim(), typeof(T), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The version code a logger reports (three bytes: major, minor, build from the high byte down) as the
        /// software version text "major.minor.build".
        /// </summary>
        public static string GetDataSuiteVersion(uint VersionCode)
        {
            return ((VersionCode >> 16) & 0xFF) + "." + ((VersionCode >> 8) & 0xFF) + "." + (VersionCode & 0xFF);
        }

        /// <summary>
        /// The version code of an assembly version text ("major.minor.build[.revision]"), comparable with the code
        /// a logger reports; DataSuiteVersion gets the "major.minor.build" text.
        /// </summary>
        public static uint GetDataSuiteVersionCode(string AssemblyVersion, out string DataSuiteVersion)
        {
            Version version = new Version(AssemblyVersion);
            int build = Math.Max(version.Build, 0);
            DataSuiteVersion = version.Major + "." + version.Minor + "." + build;
            return ((uint)(version.Major & 0xFF) << 16) | ((uint)(version.Minor & 0xFF) << 8) | (uint)(build & 0xFF);
        }
        #endregion

        #region Objects
        /// <summary>A deep copy through serialization; an object that cannot be serialized gets a field-by-field copy.</summary>
        public static T Clone<T>(T Source)
        {
            if (Source == null)
                return default(T);
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(ms, Source);
                    ms.Position = 0;
                    return (T)formatter.Deserialize(ms);
                }
            }
            catch (SerializationException)
            {
                return (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Source, null);
            }
        }

        /// <summary>A new T holding the field values of Source (T may be Source's type, a subclass or another type).</summary>
        public static T Merge<T>(object Source)
        {
            T target;
            try
            {
                target = (T)Activator.CreateInstance(typeof(T), true);
            }
            catch (MissingMethodException)
            {
                target = (T)FormatterServices.GetUninitializedObject(typeof(T));
            }
            return Merge<T>(Source, target);
        }

        /// <summary>
        /// Copies into Target every field of Source that Target also has (same declaring class, or same name and a
        /// type that takes the value). Values are copied as they are (a shallow copy); event subscriptions are not.
        /// </summary>
        public static T Merge<T>(object Source, T Target)
        {
            const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            Type targetType = Target.GetType();
            HashSet<string> done = new HashSet<string>();
            for (Type type = Source.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Fields))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                        continue;
                    object value = field.GetValue(Source);
                    if (field.DeclaringType.IsAssignableFrom(targetType))
                    {
                        field.SetValue(Target, value);
                        continue;
                    }
                    // Classes that are not related: the nearest field of the same name, once per name.
                    if (!done.Add(field.Name))
                        continue;
                    for (Type t = targetType; t != null && t != typeof(object); t = t.BaseType)
                    {
                        FieldInfo match = t.GetField(field.Name, Fields);
                        if (match == null)
                            continue;
                        if (value == null ? !match.FieldType.IsValueType : match.FieldType.IsInstanceOfType(value))
                            match.SetValue(Target, value);
                        break;
                    }
                }
            }
            return Target;
        }
        #endregion
    }
}
