/*
 * Copies values from an object of one type into an object of another type by pairing each source
 * field with the target field or property whose name matches best. GetMatchMark scores a pair of
 * names after rewriting old name parts through Translations. FindBestMatch keeps the highest score
 * above Threshold, converts the value with ApplyFixes and sets it. From, Find and ConvertFields
 * run FindBestMatch over every source field. Failures reach the ClassConversionEvent handlers, the
 * Errors or Warnings lists and the log, while static counters tally attempts and successes.
 */
using System;
using System.Reflection;
using System.Linq;
using IxtaVex.Devices;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace IxtaVex
{ 
    /// <summary>
    /// Dynamic class conversion, prevents the need to program for struct changes on application level.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Conversion
    {
        #region Private Constants

        /// <summary>
        /// Threshold for matching to a field with a different name between the two classes.
        /// If none of the fields matches above this TH directly, one will be looked for in properties, as well.
        /// </summary>
        private const float Threshold = 0.7f, SafeThreshold = 0.9f;

        #endregion
        
        #region Private Fields

        /// <summary>
        /// Backing delegate for ClassConversionEvent; From calls each of its handlers when a field
        /// cannot be converted.
        /// </summary>
        private static ClassConversionDelegate ClassConversionHandler = null;
        /// <summary>
        /// Instance members of any visibility, statics excluded; GetFields with these flags does
        /// not return private fields declared in base classes, so those are not copied.
        /// </summary>
        private static readonly BindingFlags Bindings = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Maps an old name part to its current one. GetMatchMark uses it twice: to rewrite the
        /// whole source name before splitting it, and to accept a source word whose translation
        /// appears among the target words.
        /// </summary>
        private static readonly Dictionary<String, string> Translations = new Dictionary<string, string>();
        /// <summary>
        /// Filled with 'A' to 'Z' by the static constructor; each upper-case letter starts a new
        /// word when names are split.
        /// </summary>
        private static readonly char[] Separators = new char[26];
        /// <summary>
        /// From locks FromLock while Find and ConvertFields lock FindLock, so a From call can run
        /// beside the others until both reach the type lock taken inside FindBestMatch.
        /// </summary>
        private static readonly object FromLock = new object();
        private static readonly object FindLock = new object();

        /// <summary>
        /// Static, so the tallies are shared by every instance and thread; they only grow within
        /// this class, and the public setters are how a caller resets them.
        /// </summary>
        private static int _TotalCount = 0;
        private static int _Successes = 0;
		/// <summary>
		/// ConvertFields appends "field @ source" for each field it could not convert, and Find
		/// does the same in Warnings.
		/// </summary>
		public static List<String> Errors = new List<string>();
		public static List<String> Warnings = new List<string>();
        #endregion

        #region Constructors

        static Conversion()
        {
            // GetMatchMark applies these in the order added, so a longer key such as "NodeComment"
            // is rewritten before the bare "Node" entry could turn it into "DeviceComment".
            Translations.Add("NodeComment", "Comment");
            Translations.Add("NodeAddress", "Address");
            Translations.Add("NodeInfoList", "DataNetDeviceInfoList");
            Translations.Add("Node", "Device");
            Translations.Add("TimeBetweenTransmissions", "NumberOfSamplesBetweenTransmissions");
            Translations.Add("SensorUnit", "SensorUnit");
            Translations.Add("Unit", "Device");
            Translations.Add("Type", "DeviceType");
            Translations.Add("RunNodeAfterNodeIsFound", "RunDeviceWhenFound");
            Translations.Add("SoundAlarmOnWarning", "IndicateAlarmOnPreAlarm");

            // upper case letters separate the words of a name
            int Index = 0;
            for (char c = 'A'; c <= 'Z'; c++)
                Separators[Index++] = c;
        }

        #endregion

        #region Events

        public static event ClassConversionDelegate ClassConversionEvent
        {
            add
            {
                // Lock-free add: read the current delegate, build the combined one, and publish it
                // only if the field still holds what was read. CompareExchange returns the value
                // it actually found, so if another thread changed the field in between, the loop
                // retries with that value.
                ClassConversionDelegate VolatileCritical = ClassConversionHandler;
                ClassConversionDelegate Original;

                do
                {
                    Original = VolatileCritical;
                    ClassConversionDelegate Read = (ClassConversionDelegate)Delegate.Combine(Original, value);
                    VolatileCritical = Interlocked.CompareExchange<ClassConversionDelegate>(ref ClassConversionHandler, Read, Original);
                } while (VolatileCritical != Original);
            }
            remove
            {
                // Same compare-and-retry loop as add, using Delegate.Remove; removing a handler
                // that was never added leaves the list unchanged.
                ClassConversionDelegate VolatileCritical = ClassConversionHandler;
                ClassConversionDelegate Original;

                do
                {
                    Original = VolatileCritical;
                    ClassConversionDelegate READ = (ClassConversionDelegate)Delegate.Remove(Original, value);
                    VolatileCritical = Interlocked.CompareExchange<ClassConversionDelegate>(ref ClassConversionHandler, READ, Original);
                } while (VolatileCritical != Original);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Subscribes a handler for fields that could not be converted.
        /// </summary>
        /// <param name="DelegateFunction">A ClassConversionDelegate handler</param>
        public static void Subscribe(Delegate DelegateFunction)
        {
            // A delegate of any other type fails the cast with InvalidCastException, which is
            // rethrown as a plain Exception carrying only its message.
            lock (typeof(Conversion))
            {
                try
                {
                    ClassConversionEvent += (ClassConversionDelegate)DelegateFunction;
                }
                catch (Exception ex)
                {
                    throw new Exception("Error in Subscription: " + ex.Message);
                }
            }
        }

        #region Instance Methods
        /// <summary>
        /// Creates an object with the best match for conversion between the source and target type.
        /// </summary>
        /// <param name="Source">The source object to copy from.</param>
        /// <typeparam name="T">The target type</typeparam>
        /// <returns>An object of target type T</returns>
        public T From<T>(object Source) where T : new()
        {
            // T's parameterless constructor supplies the starting values; target members with no
            // matching source field keep them.
            T Target = new T();
            From<T>(Source, ref Target);
            return Target;
        }

        /// <summary>
        /// Copies field to field as best between two objects of two different types.
        /// </summary>
        /// <param name="Source">Object as source</param>
        /// <param name="Target">Object as target</param>
        /// <typeparam name="T">The type of the target object</typeparam>
        public void From<T>(object Source, ref T Target) where T : new()
        {
            lock (FromLock)
            {
                try
                {
                    // Fields come from the source's runtime type, not from T, and each one is
                    // attempted separately so that one failure does not stop the rest.
                    FieldInfo[] Fields = Source.GetType().GetFields(Bindings);

                    foreach (FieldInfo Field in Fields)
                    {
                        if (Field.IsNotSerialized)
                            continue;
                        try
                        {
                            // TotalCount is raised before the attempt and SuccessfulCount only
                            // after it, so the difference between them counts the fields that
                            // failed here.
                            TotalCount++;
                            FindBestMatch<T>(Field, Source, ref Target);
                            SuccessfulCount++;

                        }
                        catch (Exception ex)
                        {
                            if (ClassConversionHandler != null)
                            {
                                // Each handler gets the failing field and may replace the target.
                                // The target is passed boxed so that a value-type T changed by the
                                // handler is copied back into Target.
                                foreach (Delegate delegateElement in ClassConversionHandler.GetInvocationList())
                                {
                                    ClassConversionDelegate ClassConversionEvent = (ClassConversionDelegate)delegateElement;
                                    object obj2 = (object)Target;
                                    ClassConversionEvent(Field, Source, ref obj2, Field.DeclaringType, this);
                                    Target = (T)obj2;
                                }
                            }

                            IxtaVex.Devices.GenericDevice.WriteToLog("ERROR Conversion From1 - " + ex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached only for failures outside the per-field try, such as a null Source;
                    // the target keeps whatever was filled in so far.
                    IxtaVex.Devices.GenericDevice.WriteToLog("ERROR Conversion From2 - " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Copies field by field with the best match between two object of two different types for a specific field.
        /// </summary>
        /// <param name="SrcField">The field to be copied</param>
        /// <param name="Source">The instance of the field</param>
        /// <param name="Target">The target object</param>
        /// <typeparam name="T">The type of the target object</typeparam>
        /// <returns>Boolean specifying a success or failure.</returns>
        public bool Find<T>(FieldInfo SrcField, object Source, ref T Target)
        {
            lock (FindLock)
            {
                // A NonSerialized field returns false without touching the counters.
                if (SrcField.IsNotSerialized)
                    return false;
                
                try
                {
                    // A null source value sets nothing yet still counts as a success, because
                    // FindBestMatch returns without throwing.
                    FindBestMatch<T>(SrcField, Source, ref Target);
                    SuccessfulCount++;
                    return true;
                }
                catch (Exception ex)
                {
                    Warnings.Add(SrcField.Name + " @ " + Source.ToString());
                    IxtaVex.Devices.GenericDevice.WriteToLog("ERROR Conversion Find - " + ex.Message);
                    return false;
                }
            }
            
        }

        /// <summary>
        /// Same loop as From but static and with no handler callbacks; a failed field goes to
        /// Errors and the log instead.
        /// </summary>
        public static void ConvertFields<T>(object Source, ref T Target) where T : new()
        {
            lock (FindLock)
            {
                FieldInfo[] Fields = Source.GetType().GetFields(Bindings);

                foreach (FieldInfo Field in Fields)
                {
                    if (Field.IsNotSerialized)
                        continue;
                    try
                    {
                        TotalCount++;
                        FindBestMatch<T>(Field, Source, ref Target);
                        SuccessfulCount++;

                    }
                    catch (Exception ex)
                    {
						Errors.Add(Field.Name + " @ " + Source.ToString());
						IxtaVex.Devices.GenericDevice.WriteToLog("ERROR Conversion ConvertFields - " + ex.Message);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// Scores two names from 0 to 1 as twice the matched source words divided by the total word
        /// count. Example: source "_PhoneNumber" splits into "_", "Phone" and "Number". A target
        /// "_PhoneNumber" loses its underscore and splits into "Phone" and "Number". Two words
        /// match, giving 2·2/(3+2) = 0.8.
        /// </summary>
        private static float GetMatchMark(string SourceStr, string TargetStr)
        {
            int Successes = 0;
            TargetStr = TargetStr.Replace("_", "");

            foreach (KeyValuePair<string, string> Translation in Translations)
            {
                // An entry that maps a name to itself, such as "SensorUnit", keeps a name holding
                // it from the entries after it, such as "Unit".
                if (Translation.Key == Translation.Value && SourceStr.Contains(Translation.Key))
                    break;
                // Example: "TimeBetweenTransmissions" becomes
                // "NumberOfSamplesBetweenTransmissions", so against a target of that name all five
                // words match and the mark is 2·5/10 = 1.
                SourceStr = SourceStr.Replace(Translation.Key, Translation.Value);
            }

            // Inserting ';' before every capital turns "NumberOfSamples" into
            // ";Number;Of;Samples", and the split below drops the empty first entry; a name with
            // no capitals stays one word.
            foreach (char c in Separators)
            {
                TargetStr = TargetStr.Replace(c.ToString(), ";" + c);
                SourceStr = SourceStr.Replace(c.ToString(), ";" + c);
            }

            string[] Targets = TargetStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries),
                Sources = SourceStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string s in Sources)
            {
                // A source word counts once if the target has it, or if its translation is among
                // the target words; for example, a "Unit" kept by the "SensorUnit" stop matches a
                // target word "Device".
                if (Targets.Contains(s) || Translations.ContainsKey(s) && Targets.Contains(Translations[s]))
                    Successes++;
            }

            return 2 * Successes / (float)(Targets.Length + Sources.Length);
        }

        /// <summary>
        /// Finds the most fitting corresponding field for a field with another, possibly different name and sets its value if val != null.
        /// </summary>
        /// <param name="SrcField">The field of the source class</param>
        /// <param name="Source">Source object</param>
        /// <param name="Target">Target object</param>
        /// <typeparam name="T">Target object's type</typeparam>
        private static void FindBestMatch<T>(FieldInfo SrcField, object Source, ref T Target)
        {
            lock (typeof (Conversion))
            {
                // Only marks above Threshold are kept, so a BestMark or BestMarkProp of 0 means no
                // candidate of that kind was found.
                FieldInfo   BestMatch = null;
                PropertyInfo BestMatchProp = null;
                float BestMark = 0, BestMarkProp = 0;
                FieldInfo[] DstFields = Target.GetType().GetFields(Bindings);

                foreach (FieldInfo DstField in DstFields)
                {
                    // temp exceeds BestMark only when this member scores strictly higher, so on a
                    // tie the earlier member stays; the first field reaching SafeThreshold ends
                    // the search.
                    float temp = Math.Max(GetMatchMark(SrcField.Name, DstField.Name), BestMark);
                    if (temp > BestMark && temp > Threshold)
                    {
                        BestMatch = DstField;
                        BestMark = temp;

                        if (BestMark >= SafeThreshold)
                            break;
                    }
                }

                #region if (BestMark < SafeThreshold), Try Properties

                // Properties are scanned only when no field reached SafeThreshold; after a 0.9
                // field, BestMarkProp stays 0 and the field is used.
                if (BestMark < SafeThreshold)
                {
                    PropertyInfo[] DstProps = Target.GetType().GetProperties(Bindings);
                    foreach (PropertyInfo DstProp in DstProps)
                    {
                        float temp = Math.Max(GetMatchMark(SrcField.Name, DstProp.Name), BestMarkProp);
                        if (temp > BestMarkProp && temp > Threshold)
                        {
                            BestMatchProp = DstProp;
                            BestMarkProp = temp;
                        }
                    }
                }
                #endregion

                #region Set value of either a field or a property of the target object

                // A null source value leaves the target member untouched and raises no error.
                object val = SrcField.GetValue(Source);
                Type DestinationType = null;
                if (val != null)
                {
                    if (BestMark + BestMarkProp > 0)
                    {
                        try
                        {
                            // A property wins ties. With a target field "_PhoneNumber" and a
                            // property "PhoneNumber" both scoring 0.8 against "_PhoneNumber", the
                            // property is set.
                            if (BestMark > BestMarkProp)
                                DestinationType = BestMatch.FieldType;
                            else if (BestMatchProp != null)
                                DestinationType = BestMatchProp.PropertyType;

                            if (DestinationType != null)
                            {
                                // ApplyFixes ignores a failed conversion, so such a value reaches
                                // SetValue unchanged, and any exception that follows is reported
                                // by the catch below.
                                ApplyFixes(ref val, DestinationType);

                                if (BestMark > BestMarkProp)
                                    BestMatch.SetValue(Target, val);
                                else
                                    BestMatchProp.SetValue(Target, val, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.Write(ex);
                            // Any conversion or setting error is rethrown with the best mark;
                            // From, Find and ConvertFields catch it per field.
                            throw new Exception("Field or Property <<" + SrcField.Name + ">> of type <<" + SrcField.FieldType.ToString() + ">> doesn't match target <<" + Target.ToString() + ">> after all.\nBest match mark: " + Math.Max(BestMark, BestMarkProp));
                        }
                    }
                    else
                        throw new Exception("No match found for Field <<" + SrcField.Name + ">> of type <<" + SrcField.FieldType.ToString() + ">>");
                }
                #endregion
            }
        }

        /// <summary>
        /// Is source primitive
        /// </summary>
        /// <param name="Source"></param>
        /// <returns></returns>
        private static bool IsPrimitive(object Source)
        {
            Type Type;
            if (Source is FieldInfo)
                Type = (Source as FieldInfo).FieldType;
            else if (Source is PropertyInfo)
                Type = (Source as PropertyInfo).PropertyType;
            else
                Type = Source.GetType();

			// The generic check compares only the simple name, and a list counts as primitive when
			// its element type does.
			return IsPrimitive(Type) || (Type.Name == typeof(List<>).Name && IsPrimitive(Type.GetGenericArguments()[0]));
        }

		private static bool IsPrimitive(Type type)
		{
			// IsValueType already covers the primitive types, so this is true for every struct and
			// enum as well as for string.
			return type.IsPrimitive || type.IsValueType || type.Name == typeof(string).Name;

		}

        private static void ApplyFixes(ref object Source, Type DestinationType)
        {
            // Only an exact type match skips conversion. A list is tried as an SList first, and
            // anything else goes through Convert.ChangeType.
            if(Source.GetType() != DestinationType)
                if(!FixForSList(ref Source, DestinationType))
                    FixForType(ref Source, DestinationType);
        }

        private static bool FixForSList(ref object Source, Type DestinationType)
        {
            Type GotType = Source.GetType();

            // Only lists whose element type is a reference type other than string are rebuilt; a
            // List<int> goes to FixForType instead. The destination's first type argument becomes
            // the new element type, so a non-generic destination throws here.
            if (GotType.Name == typeof(List<>).Name && !IsPrimitive(Source))
            {
                DestinationType = DestinationType.GetGenericArguments()[0];
                Type SList = typeof(SList<>);

                Type SListType = SList.MakeGenericType(new Type[] { DestinationType });
                object newSList = Activator.CreateInstance(SListType);

                Type ListType = typeof(List<>);
                Type MyListType = ListType.MakeGenericType(new Type[] { Source.GetType().GetGenericArguments()[0] });
                object tmp = Activator.CreateInstance(MyListType);

                MethodInfo AddMethod = SListType.GetMethod("Add");
                MethodInfo ToArrayMethod = MyListType.GetMethod("ToArray");

                MethodInfo ToDeviceListOfType = null;
                // For device element types, the filled SList is passed through its
                // ToDeviceListOfType method, and that result replaces Source.
                if (DestinationType.IsSubclassOf(typeof(GenericDevice)))
                    ToDeviceListOfType = SListType.GetMethod("ToDeviceListOfType").MakeGenericMethod(DestinationType);

                object arr = ToArrayMethod.Invoke(Source, new object[0]);
                foreach (object item in (Array)arr)
                    try
                    {
                        // Convert.ChangeType returns an item that is already of the element type
                        // as it is; one item it cannot convert makes the whole list fall back to
                        // FixForType.
                        AddMethod.Invoke(newSList, new object[] { Convert.ChangeType(item, DestinationType) });                        
                    }
                    catch (Exception ex) { Console.Write(ex); return false; }

                if (DestinationType.IsSubclassOf(typeof(GenericDevice)))
                    Source = ToDeviceListOfType.Invoke(newSList, null);
                else
                    Source = newSList;

                return true;
            }
            return false;
        }

        private static bool FixForType(ref object Source, Type DestinationType)
        {
            try
            {
                // Example: a string "12" bound for an int member becomes 12; when DynamicCast
                // yields null, Source keeps its original value.
                object Dest = DynamicCast(Source, DestinationType);
                if (Dest != null)
                {
                    Source = Dest;
                    return true;
                }
                else
                    throw new Exception("DynamicCast to type " + DestinationType.Name + " failed");
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static object DynamicCast(object Source, Type DestinationType)
        {
            try
            {
                // Convert.ChangeType throws for values that do not implement IConvertible or
                // cannot be converted; that failure becomes null here.
                return Convert.ChangeType(Source, DestinationType);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static bool FixForStruct(ref object Source, Type DestinationType)
        {
            return FixForType(ref Source, DestinationType);
        }

        public static int TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; }
        }

        public static int SuccessfulCount
        {
            get { return _Successes; }
            set { _Successes = value; }
        }

        #endregion
    }
}
