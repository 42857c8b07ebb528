/*
 * Defines small data types used elsewhere in the program. AnnotatedTimeStamp pairs a DateTime and
 * a float with a text comment. The comment can be given directly, default to the time's text, or
 * be looked up from settings by a timestamp kind. AnnotatedTimeStamp serializes itself by hand.
 * MemorySizeInfo builds a K-suffixed name and compares by type, ImageKey pairs an int with an
 * Image, and ThreadWorker wraps a Thread.
 */
using System;
using System.Text;
using System.Drawing;
using System.Runtime.Serialization;
using IxtaVex.Devices;
using System.Globalization;

namespace IxtaVex.Defintions
{
    [Serializable]
    public class AnnotatedTimeStamp : ISerializable, IDeserializationCallback
    {
        public float Value { get; set; }
        public DateTime Time { get; set; }
        public string Comment { get; set; }


        /// <summary>
        /// The comment defaults to the time's ToString text in the current culture.
        /// </summary>
        public AnnotatedTimeStamp(DateTime time, float value)
            : this(time, value, time.ToString())
        { 

        }

        public AnnotatedTimeStamp(DateTime time, float value, string comment)
        {
            Time = time;
            Comment = comment;
            Value = value;
        }

        /// <summary>
        /// Chaining with a null comment sets Time first, which the lookup's fallback branch reads,
        /// then replaces the comment with the text for the kind.
        /// </summary>
        public AnnotatedTimeStamp(DateTime time, float value, TimeStampTypeEnum timeStampType)
            : this(time, value, (string)null)
        {
            Comment = GetTimeStampStringByType(timeStampType);
        }

        public AnnotatedTimeStamp(DateTime time, float value, PicoLite2TimeStampTypeEnum PicoLite2TimeStampType)
            : this(time, value, (string)null)
        {
            Comment = GetTimeStampStringByType(PicoLite2TimeStampType);
        }

        /// <summary>
        /// Only Time and Comment are read back, so Value stays 0. An exception is logged rather
        /// than thrown, so any field not yet read keeps its default.
        /// </summary>
        public AnnotatedTimeStamp(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                Time = (DateTime)info.GetValue("Time", typeof(DateTime));
                Comment = (string)info.GetValue("Comment", typeof(String));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR AnnotatedTimeStamp AnnotatedTimeStamp - " + e.Message);
            }
        }

        public void OnDeserialization(Object sender)
        {
        }

        /// <summary>
        /// Writes the same two keys the deserializing constructor reads. Value is not stored.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("Time", (DateTime)Time, typeof(DateTime));
                info.AddValue("Comment", (string)Comment, typeof(String));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR AnnotatedTimeStamp GetObjectData - " + e.Message);
            }
        }

        /// <summary>
        /// Shifts this instance's Time in place and returns the same object for chaining. Comment
        /// is left unchanged.
        /// </summary>
        public AnnotatedTimeStamp AddHours(int Hours)
        {
            Time = Time.AddHours(Hours);

            return this;
        }

        /// <summary>
        /// A positive Language setting is used as a culture identifier and set as the calling
        /// thread's UI culture, which stays in effect after this returns. Other kinds fall back to
        /// the time's text.
        /// </summary>
        private string GetTimeStampStringByType(TimeStampTypeEnum timeStampType)
        {
            if (Properties.Settings.Default.Language > 0)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.Language);
            }

            switch (timeStampType)
            {
                case TimeStampTypeEnum.CONNECTED:
                    return Settings.SettingsFile.BaseSettings.GetString("MSG1900");

                case TimeStampTypeEnum.DISCONNECTED:
                    return Settings.SettingsFile.BaseSettings.GetString("MSG1901");

                default:
                    return Time.ToString();
            }
        }

        /// <summary>
        /// Same culture step as the other overload. Kinds other than CONNECTED and EndOfPause fall
        /// back to the time's text.
        /// </summary>
        private string GetTimeStampStringByType(PicoLite2TimeStampTypeEnum PicoLite2TimeStampType)
        {
            if (Properties.Settings.Default.Language > 0)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.Language);
            }

            switch (PicoLite2TimeStampType)
            {
                case PicoLite2TimeStampTypeEnum.CONNECTED:
                    return Settings.SettingsFile.BaseSettings.GetString("MSG2178");

                case PicoLite2TimeStampTypeEnum.EndOfPause:
                    return Settings.SettingsFile.BaseSettings.GetString("MSG2179");

                default:
                    return Time.ToString();
            }
        }
    }   


    public class ImageKey
    {
        public int Key { get; set; }
        public Image Image { get; set; }

        public ImageKey(int Key, Image Image)
        {
            this.Key = Key;
            this.Image = Image;
        }
    }

    [Serializable]
    public class MemorySizeInfo
    {
        public MemorySizeEnum Type { get; set; }
        public String Name { get; set; }
        public int Size { get; set; }

        public MemorySizeInfo(MemorySizeEnum type, String name, int size)
        {
            // Strips every K and then appends one, so "512K" and "512" both become "512K". A null
            // name throws here.
            name = name.Replace("K", "");
            name += "K";

            Name = name;
            Size = size;
            Type = type;
        }

        /// <summary>
        /// Uses the enum member's name as the name and its numeric value as the size.
        /// </summary>
        public MemorySizeInfo(MemorySizeEnum type)
            : this(type, type.ToString(), (int)type)
        {
           
        }


        /// <summary>
        /// Only Type is compared. For null or another type, the as-cast gives null, and the caught
        /// NullReferenceException yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                MemorySizeInfo MemInfo = (obj as MemorySizeInfo);

                return (MemInfo.Type == this.Type);
            }
            catch
            {
                return false;
            }
            
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class ThreadWorker
    {
        System.Threading.Thread ThreadObj;

        public ThreadWorker(System.Threading.ParameterizedThreadStart ThreadMethod)
        {
            // The thread is only constructed here, not started.
            ThreadObj = new System.Threading.Thread(ThreadMethod);
        }
    }
}
