namespace IxtaVex.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class VelmeRixStrings {

        internal static string MSG924 {
            get {
                return ResourceManager.GetString("MSG924", resourceCulture);
            }
        }
        
        internal static string MSG925 {
            get {
                return ResourceManager.GetString("MSG925", resourceCulture);
            }
        }
        
        internal static string MSG926 {
            get {
                return ResourceManager.GetString("MSG926", resourceCulture);
            }
        }
        
        internal static string MSG927 {
            get {
                return ResourceManager.GetString("MSG927", resourceCulture);
            }
        }
        
        internal static string MSG928 {
            get {
                return ResourceManager.GetString("MSG928", resourceCulture);
            }
        }

        internal static string MSG929 {
            get {
                return ResourceManager.GetString("MSG929", resourceCulture);
            }
        }

        internal static string MSG930 {
            get {
                return ResourceManager.GetString("MSG930", resourceCulture);
            }
        }

        internal static string MSG931 {
            get {
                return ResourceManager.GetString("MSG931", resourceCulture);
            }
        }
        
        internal static string MSG932 {
            get {
                return ResourceManager.GetString("MSG932", resourceCulture);
            }
        }
        
        internal static string MSG933 {
            get {
                return ResourceManager.GetString("MSG933", resourceCulture);
            }
        }
        
        internal static string MSG934 {
            get {
                return ResourceManager.GetString("MSG934", resourceCulture);
            }
        }
        
        internal static string MSG935 {
            get {
                return ResourceManager.GetString("MSG935", resourceCulture);
            }
        }
        
        internal static string MSG938 {
            get {
                return ResourceManager.GetString("MSG938", resourceCulture);
            }
        }
        
        internal static string MSG939 {
            get {
                return ResourceManager.GetString("MSG939", resourceCulture);
            }
        }
        
        internal static string MSG940 {
            get {
                return ResourceManager.GetString("MSG940", resourceCulture);
            }
        }

        internal static string MSG941 {
            get {
                return ResourceManager.GetString("MSG941", resourceCulture);
            }
        }

        internal static string MSG943 {
            get {
                return ResourceManager.GetString("MSG943", resourceCulture);
            }
        }

        internal static string MSG944 {
            get {
                return ResourceManager.GetString("MSG944", resourceCulture);
            }
        }
        
        internal static string MSG945 {
            get {
                return ResourceManager.GetString("MSG945", resourceCulture);
            }
        }
        
        internal static string MSG946 {
            get {
                return ResourceManager.GetString("MSG946", resourceCulture);
            }
        }
        
        internal static string MSG947 {
            get {
                return ResourceManager.GetString("MSG947", resourceCulture);
            }
        }

        internal static string MSG948 {
            get {
                return ResourceManager.GetString("MSG948", resourceCulture);
            }
        }

        internal static string MSG949 {
            get {
                return ResourceManager.GetString("MSG949", resourceCulture);
            }
        }

        internal static string MSG950 {
            get {
                return ResourceManager.GetString("MSG950", resourceCulture);
            }
        }

        internal static string MSG951 {
            get {
                return ResourceManager.GetString("MSG951", resourceCulture);
            }
        }
        
        internal static string MSG952 {
            get {
                return ResourceManager.GetString("MSG952", resourceCulture);
            }
        }
        
        internal static string MSG953 {
            get {
                return ResourceManager.GetString("MSG953", resourceCulture);
            }
        }
        
        internal static string MSG954 {
            get {
                return ResourceManager.GetString("MSG954", resourceCulture);
            }
        }
        
        internal static string MSG955 {
            get {
                return ResourceManager.GetString("MSG955", resourceCulture);
            }
        }

        internal static string MSG956 {
            get {
                return ResourceManager.GetString("MSG956", resourceCulture);
            }
        }

        internal static string MSG957 {
            get {
                return ResourceManager.GetString("MSG957", resourceCulture);
            }
        }

        internal static string MSG958 {
            get {
                return ResourceManager.GetString("MSG958", resourceCulture);
            }
        }
        
        internal static string MSG959 {
            get {
                return ResourceManager.GetString("MSG959", resourceCulture);
            }
        }
        
        internal static string MSG960 {
            get {
                return ResourceManager.GetString("MSG960", resourceCulture);
            }
        }
        
        internal static string MSG961 {
            get {
                return ResourceManager.GetString("MSG961", resourceCulture);
            }
        }

        internal static string MSG962 {
            get {
                return ResourceManager.GetString("MSG962", resourceCulture);
            }
        }

        internal static string MSG963 {
            get {
                return ResourceManager.GetString("MSG963", resourceCulture);
            }
        }

        internal static string MSG964 {
            get {
                return ResourceManager.GetString("MSG964", resourceCulture);
            }
        }

        internal static string MSG965 {
            get {
                return ResourceManager.GetString("MSG965", resourceCulture);
            }
        }
        
        internal static string MSG966 {
            get {
                return ResourceManager.GetString("MSG966", resourceCulture);
            }
        }
        
        internal static string MSG967 {
            get {
                return ResourceManager.GetString("MSG967", resourceCulture);
            }
        }
        
        internal static string MSG968 {
            get {
                return ResourceManager.GetString("MSG968", resourceCulture);
            }
        }
        
        internal static string MSG969 {
            get {
                return ResourceManager.GetString("MSG969", resourceCulture);
            }
        }

        internal static string MSG970 {
            get {
                return ResourceManager.GetString("MSG970", resourceCulture);
            }
        }

        internal static string MSG971 {
            get {
                return ResourceManager.GetString("MSG971", resourceCulture);
            }
        }

        internal static string MSG972 {
            get {
                return ResourceManager.GetString("MSG972", resourceCulture);
            }
        }
        
        internal static string MSG973 {
            get {
                return ResourceManager.GetString("MSG973", resourceCulture);
            }
        }
        
        internal static string MSG974 {
            get {
                return ResourceManager.GetString("MSG974", resourceCulture);
            }
        }
        
        internal static string MSG975 {
            get {
                return ResourceManager.GetString("MSG975", resourceCulture);
            }
        }
        
        internal static string MSG976 {
            get {
                return ResourceManager.GetString("MSG976", resourceCulture);
            }
        }

        internal static string MSG977 {
            get {
                return ResourceManager.GetString("MSG977", resourceCulture);
            }
        }

        internal static string MSG978 {
            get {
                return ResourceManager.GetString("MSG978", resourceCulture);
            }
        }

        internal static string MSG979 {
            get {
                return ResourceManager.GetString("MSG979", resourceCulture);
            }
        }
        
        internal static string MSG980 {
            get {
                return ResourceManager.GetString("MSG980", resourceCulture);
            }
        }
        
        internal static string MSG981 {
            get {
                return ResourceManager.GetString("MSG981", resourceCulture);
            }
        }

        internal static string MSG982 {
            get {
                return ResourceManager.GetString("MSG982", resourceCulture);
            }
        }

        internal static string MSG983 {
            get {
                return ResourceManager.GetString("MSG983", resourceCulture);
            }
        }

        internal static string MSG984 {
            get {
                return ResourceManager.GetString("MSG984", resourceCulture);
            }
        }
        
        internal static string MSG985 {
            get {
                return ResourceManager.GetString("MSG985", resourceCulture);
            }
        }
        
        internal static string MSG986 {
            get {
                return ResourceManager.GetString("MSG986", resourceCulture);
            }
        }
        
        internal static string MSG987 {
            get {
                return ResourceManager.GetString("MSG987", resourceCulture);
            }
        }
        
        internal static string MSG988 {
            get {
                return ResourceManager.GetString("MSG988", resourceCulture);
            }
        }
        
        internal static string MSG989 {
            get {
                return ResourceManager.GetString("MSG989", resourceCulture);
            }
        }

        internal static string MSG990 {
            get {
                return ResourceManager.GetString("MSG990", resourceCulture);
            }
        }

        internal static string MSG991 {
            get {
                return ResourceManager.GetString("MSG991", resourceCulture);
            }
        }

        internal static string MSG992 {
            get {
                return ResourceManager.GetString("MSG992", resourceCulture);
            }
        }
        
        internal static string MSG993 {
            get {
                return ResourceManager.GetString("MSG993", resourceCulture);
            }
        }
        
        internal static string MSG994 {
            get {
                return ResourceManager.GetString("MSG994", resourceCulture);
            }
        }
        
        internal static string MSG995 {
            get {
                return ResourceManager.GetString("MSG995", resourceCulture);
            }
        }
        
        internal static string MSG996 {
            get {
                return ResourceManager.GetString("MSG996", resourceCulture);
            }
        }
        
        internal static string MSG997 {
            get {
                return ResourceManager.GetString("MSG997", resourceCulture);
            }
        }
        
        internal static string MSG998 {
            get {
                return ResourceManager.GetString("MSG998", resourceCulture);
            }
        }
        
        internal static string MSG999 {
            get {
                return ResourceManager.GetString("MSG999", resourceCulture);
            }
        }

        internal static string MSGCANCEL {
            get {
                return ResourceManager.GetString("MSGCANCEL", resourceCulture);
            }
        }

        internal static string MSGOK {
            get {
                return ResourceManager.GetString("MSGOK", resourceCulture);
            }
        }
    }
}
