namespace IxtaVex.Strings {
    using System;
    
    
    internal partial class DataNetStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Image cannot be legend null.
        /// </summary>
        internal static string MSG1147 {
            get {
                return ResourceManager.GetString("MSG1147", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Marker list is null. Standard 6 marker is used..
        /// </summary>
        internal static string MSG1148 {
            get {
                return ResourceManager.GetString("MSG1148", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dock can be {0}.
        /// </summary>
        internal static string MSG1149 {
            get {
                return ResourceManager.GetString("MSG1149", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Already started..
        /// </summary>
        internal static string MSG115 {
            get {
                return ResourceManager.GetString("MSG115", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visible can be {0}.
        /// </summary>
        internal static string MSG1150 {
            get {
                return ResourceManager.GetString("MSG1150", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min value can be [{0}, {1}] values.
        /// </summary>
        internal static string MSG1151 {
            get {
                return ResourceManager.GetString("MSG1151", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max value can be [{0}, {1}] values.
        /// </summary>
        internal static string MSG1152 {
            get {
                return ResourceManager.GetString("MSG1152", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min max def data is wrong. Standard values are used..
        /// </summary>
        internal static string MSG1153 {
            get {
                return ResourceManager.GetString("MSG1153", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min X value have to be equal or less Max X value..
        /// </summary>
        internal static string MSG1154 {
            get {
                return ResourceManager.GetString("MSG1154", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max X value have to be equal or [{0} {1}] values.
        /// </summary>
        internal static string MSG1155 {
            get {
                return ResourceManager.GetString("MSG1155", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis SecondaryX is not found..
        /// </summary>
        internal static string MSG1156 {
            get {
                return ResourceManager.GetString("MSG1156", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not remove axis.
        ///Axis SecondaryX is default Axis..
        /// </summary>
        internal static string MSG1158 {
            get {
                return ResourceManager.GetString("MSG1158", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not remove axis.
        ///Axis SecondaryY is default Axis..
        /// </summary>
        internal static string MSG1159 {
            get {
                return ResourceManager.GetString("MSG1159", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send data before start server..
        /// </summary>
        internal static string MSG116 {
            get {
                return ResourceManager.GetString("MSG116", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min Y value have to be equal or less Max X value..
        /// </summary>
        internal static string MSG1160 {
            get {
                return ResourceManager.GetString("MSG1160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max Y value have to be equal or [{0} {1}] values.
        /// </summary>
        internal static string MSG1161 {
            get {
                return ResourceManager.GetString("MSG1161", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Series has not found..
        /// </summary>
        internal static string MSG1162 {
            get {
                return ResourceManager.GetString("MSG1162", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No selected series..
        /// </summary>
        internal static string MSG1163 {
            get {
                return ResourceManager.GetString("MSG1163", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not found graph object at position ({0} {1})..
        /// </summary>
        internal static string MSG1164 {
            get {
                return ResourceManager.GetString("MSG1164", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not exchange series.
        ///Only one series selected..
        /// </summary>
        internal static string MSG1165 {
            get {
                return ResourceManager.GetString("MSG1165", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not exchange series.
        ///You have to select only two series..
        /// </summary>
        internal static string MSG1166 {
            get {
                return ResourceManager.GetString("MSG1166", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description =={0}==
        ///Source=={1}==
        ///TargetSite=={2}==
        ///StackTrace=={3}==.
        /// </summary>
        internal static string MSG1167 {
            get {
                return ResourceManager.GetString("MSG1167", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database error {0}.
        /// </summary>
        internal static string MSG1168 {
            get {
                return ResourceManager.GetString("MSG1168", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis X{0} (min) value is wrong..
        /// </summary>
        internal static string MSG1169 {
            get {
                return ResourceManager.GetString("MSG1169", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parser{0}Final index position = {2}{0}Can not find parser operator: = {1}.
        /// </summary>
        internal static string MSG117 {
            get {
                return ResourceManager.GetString("MSG117", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis X{0} (max) value is wrong..
        /// </summary>
        internal static string MSG1170 {
            get {
                return ResourceManager.GetString("MSG1170", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis Y{0} (min) value is wrong..
        /// </summary>
        internal static string MSG1171 {
            get {
                return ResourceManager.GetString("MSG1171", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis Y{0} (max) value is wrong..
        /// </summary>
        internal static string MSG1172 {
            get {
                return ResourceManager.GetString("MSG1172", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data source can not be NULL or empty string.
        /// </summary>
        internal static string MSG1173 {
            get {
                return ResourceManager.GetString("MSG1173", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No axis defined..
        /// </summary>
        internal static string MSG1174 {
            get {
                return ResourceManager.GetString("MSG1174", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis Y has not found..
        /// </summary>
        internal static string MSG1175 {
            get {
                return ResourceManager.GetString("MSG1175", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not remove axis.
        ///Axis Y is default Axis..
        /// </summary>
        internal static string MSG1176 {
            get {
                return ResourceManager.GetString("MSG1176", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not remove axis.
        ///Axis X is default Axis..
        /// </summary>
        internal static string MSG1177 {
            get {
                return ResourceManager.GetString("MSG1177", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default values are used..
        /// </summary>
        internal static string MSG1178 {
            get {
                return ResourceManager.GetString("MSG1178", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No axis defined. There have to be a default axis.
        ///Default axis adding..
        /// </summary>
        internal static string MSG1179 {
            get {
                return ResourceManager.GetString("MSG1179", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Separator{0}Find position index = {2}{0}Can not find operator: = {1}.
        /// </summary>
        internal static string MSG118 {
            get {
                return ResourceManager.GetString("MSG118", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No series defined. There have to be a default series.
        ///Default series adding..
        /// </summary>
        internal static string MSG1180 {
            get {
                return ResourceManager.GetString("MSG1180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No axis index defined..
        /// </summary>
        internal static string MSG1181 {
            get {
                return ResourceManager.GetString("MSG1181", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis has not found..
        /// </summary>
        internal static string MSG1182 {
            get {
                return ResourceManager.GetString("MSG1182", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not remove axis.
        ///Axis with axis index {0} is default Axis..
        /// </summary>
        internal static string MSG1183 {
            get {
                return ResourceManager.GetString("MSG1183", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis with index = {0} not found..
        /// </summary>
        internal static string MSG1184 {
            get {
                return ResourceManager.GetString("MSG1184", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operator find ({0} - {1} problem)..
        /// </summary>
        internal static string MSG1185 {
            get {
                return ResourceManager.GetString("MSG1185", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parser{0}Final index position = {2}{0}Parser list cannot find parser with parser name: = {1}.
        /// </summary>
        internal static string MSG1186 {
            get {
                return ResourceManager.GetString("MSG1186", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parser{0}Find position index = {2}{0}Can not find operator: = {1}.
        /// </summary>
        internal static string MSG1187 {
            get {
                return ResourceManager.GetString("MSG1187", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is cannot calculate because operator {0} not found..
        /// </summary>
        internal static string MSG1188 {
            get {
                return ResourceManager.GetString("MSG1188", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not acces to {0} value..
        /// </summary>
        internal static string MSG1189 {
            get {
                return ResourceManager.GetString("MSG1189", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong start datetime position {0}..
        /// </summary>
        internal static string MSG119 {
            get {
                return ResourceManager.GetString("MSG119", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not acces to {0} value at position {1}..
        /// </summary>
        internal static string MSG1190 {
            get {
                return ResourceManager.GetString("MSG1190", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not find {0}..
        /// </summary>
        internal static string MSG1191 {
            get {
                return ResourceManager.GetString("MSG1191", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot remove default parser..
        /// </summary>
        internal static string MSG1192 {
            get {
                return ResourceManager.GetString("MSG1192", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parser not found in list..
        /// </summary>
        internal static string MSG1193 {
            get {
                return ResourceManager.GetString("MSG1193", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extended positions error i={0}, j={1}.
        /// </summary>
        internal static string MSG1194 {
            get {
                return ResourceManager.GetString("MSG1194", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column{0}External error number {1} ({2}).
        /// </summary>
        internal static string MSG1195 {
            get {
                return ResourceManager.GetString("MSG1195", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database error.
        /// </summary>
        internal static string MSG1196 {
            get {
                return ResourceManager.GetString("MSG1196", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not get the data..
        /// </summary>
        internal static string MSG1197 {
            get {
                return ResourceManager.GetString("MSG1197", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not find {0} table..
        /// </summary>
        internal static string MSG1198 {
            get {
                return ResourceManager.GetString("MSG1198", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not access to {0} field..
        /// </summary>
        internal static string MSG1199 {
            get {
                return ResourceManager.GetString("MSG1199", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong end datetime position {0}..
        /// </summary>
        internal static string MSG120 {
            get {
                return ResourceManager.GetString("MSG120", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error is {0} = {1}.
        /// </summary>
        internal static string MSG1200 {
            get {
                return ResourceManager.GetString("MSG1200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not create hstdataset..
        /// </summary>
        internal static string MSG1201 {
            get {
                return ResourceManager.GetString("MSG1201", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not clear table..
        /// </summary>
        internal static string MSG1202 {
            get {
                return ResourceManager.GetString("MSG1202", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Source: {0}.
        /// </summary>
        internal static string MSG1203 {
            get {
                return ResourceManager.GetString("MSG1203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  TargetSite: {0}.
        /// </summary>
        internal static string MSG1204 {
            get {
                return ResourceManager.GetString("MSG1204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  StackTrace: {0}.
        /// </summary>
        internal static string MSG1205 {
            get {
                return ResourceManager.GetString("MSG1205", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Db file is crashed.
        /// </summary>
        internal static string MSG1206 {
            get {
                return ResourceManager.GetString("MSG1206", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for add account..
        /// </summary>
        internal static string MSG1207 {
            get {
                return ResourceManager.GetString("MSG1207", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for remove account..
        /// </summary>
        internal static string MSG1208 {
            get {
                return ResourceManager.GetString("MSG1208", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for account update last read value..
        /// </summary>
        internal static string MSG1209 {
            get {
                return ResourceManager.GetString("MSG1209", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Char{0}End position index = {2}{0}Can not find char: = {1}.
        /// </summary>
        internal static string MSG121 {
            get {
                return ResourceManager.GetString("MSG121", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for account attach series..
        /// </summary>
        internal static string MSG1210 {
            get {
                return ResourceManager.GetString("MSG1210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for account detach series..
        /// </summary>
        internal static string MSG1211 {
            get {
                return ResourceManager.GetString("MSG1211", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for Caduq update..
        /// </summary>
        internal static string MSG1212 {
            get {
                return ResourceManager.GetString("MSG1212", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for Caduq update last read value..
        /// </summary>
        internal static string MSG1213 {
            get {
                return ResourceManager.GetString("MSG1213", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for series step..
        /// </summary>
        internal static string MSG1214 {
            get {
                return ResourceManager.GetString("MSG1214", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No DB account found at position = {0}..
        /// </summary>
        internal static string MSG1215 {
            get {
                return ResourceManager.GetString("MSG1215", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send data number = {0} before configure server.
        /// </summary>
        internal static string MSG1216 {
            get {
                return ResourceManager.GetString("MSG1216", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not attach database Quant {0}.
        /// </summary>
        internal static string MSG1217 {
            get {
                return ResourceManager.GetString("MSG1217", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong request data format..
        /// </summary>
        internal static string MSG1218 {
            get {
                return ResourceManager.GetString("MSG1218", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong request data length..
        /// </summary>
        internal static string MSG1219 {
            get {
                return ResourceManager.GetString("MSG1219", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Char{0}End position index = {2}{0}Can not find char: = {1}.
        /// </summary>
        internal static string MSG122 {
            get {
                return ResourceManager.GetString("MSG122", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong request data value..
        /// </summary>
        internal static string MSG1220 {
            get {
                return ResourceManager.GetString("MSG1220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong request datetime format..
        /// </summary>
        internal static string MSG1221 {
            get {
                return ResourceManager.GetString("MSG1221", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong request datetime value..
        /// </summary>
        internal static string MSG1222 {
            get {
                return ResourceManager.GetString("MSG1222", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column{0}External error {1}.
        /// </summary>
        internal static string MSG1223 {
            get {
                return ResourceManager.GetString("MSG1223", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column{0}External error {1} ({2}).
        /// </summary>
        internal static string MSG1224 {
            get {
                return ResourceManager.GetString("MSG1224", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database query error.
        /// </summary>
        internal static string MSG1225 {
            get {
                return ResourceManager.GetString("MSG1225", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not get the data..
        /// </summary>
        internal static string MSG1226 {
            get {
                return ResourceManager.GetString("MSG1226", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client add request..
        /// </summary>
        internal static string MSG1227 {
            get {
                return ResourceManager.GetString("MSG1227", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client remove request..
        /// </summary>
        internal static string MSG1228 {
            get {
                return ResourceManager.GetString("MSG1228", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client update request..
        /// </summary>
        internal static string MSG1229 {
            get {
                return ResourceManager.GetString("MSG1229", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Char cannot be empty string..
        /// </summary>
        internal static string MSG123 {
            get {
                return ResourceManager.GetString("MSG123", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client add series request..
        /// </summary>
        internal static string MSG1230 {
            get {
                return ResourceManager.GetString("MSG1230", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client remove series request..
        /// </summary>
        internal static string MSG1231 {
            get {
                return ResourceManager.GetString("MSG1231", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client attach series request..
        /// </summary>
        internal static string MSG1232 {
            get {
                return ResourceManager.GetString("MSG1232", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client detach series request..
        /// </summary>
        internal static string MSG1233 {
            get {
                return ResourceManager.GetString("MSG1233", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client update series request..
        /// </summary>
        internal static string MSG1234 {
            get {
                return ResourceManager.GetString("MSG1234", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client get last readings request..
        /// </summary>
        internal static string MSG1235 {
            get {
                return ResourceManager.GetString("MSG1235", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client get all readings request..
        /// </summary>
        internal static string MSG1236 {
            get {
                return ResourceManager.GetString("MSG1236", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not get audit data..
        /// </summary>
        internal static string MSG1237 {
            get {
                return ResourceManager.GetString("MSG1237", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect system data..
        /// </summary>
        internal static string MSG1238 {
            get {
                return ResourceManager.GetString("MSG1238", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database file has NOT crashed.
        /// </summary>
        internal static string MSG1239 {
            get {
                return ResourceManager.GetString("MSG1239", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Null or empty char..
        /// </summary>
        internal static string MSG124 {
            get {
                return ResourceManager.GetString("MSG124", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History Date Sum request error..
        /// </summary>
        internal static string MSG1240 {
            get {
                return ResourceManager.GetString("MSG1240", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History Date And Time request error..
        /// </summary>
        internal static string MSG1241 {
            get {
                return ResourceManager.GetString("MSG1241", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History now Date And Time request error..
        /// </summary>
        internal static string MSG1242 {
            get {
                return ResourceManager.GetString("MSG1242", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extended stat request error..
        /// </summary>
        internal static string MSG1243 {
            get {
                return ResourceManager.GetString("MSG1243", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Null or empty double..
        /// </summary>
        internal static string MSG1244 {
            get {
                return ResourceManager.GetString("MSG1244", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Columns f request error..
        /// </summary>
        internal static string MSG1245 {
            get {
                return ResourceManager.GetString("MSG1245", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add columns request error..
        /// </summary>
        internal static string MSG1246 {
            get {
                return ResourceManager.GetString("MSG1246", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is null or empty..
        /// </summary>
        internal static string MSG1247 {
            get {
                return ResourceManager.GetString("MSG1247", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} not found in db..
        /// </summary>
        internal static string MSG1248 {
            get {
                return ResourceManager.GetString("MSG1248", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is empty..
        /// </summary>
        internal static string MSG1249 {
            get {
                return ResourceManager.GetString("MSG1249", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export has completed..
        /// </summary>
        internal static string MSG125 {
            get {
                return ResourceManager.GetString("MSG125", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table {0} is empty..
        /// </summary>
        internal static string MSG1250 {
            get {
                return ResourceManager.GetString("MSG1250", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table {0} is empty or table is null..
        /// </summary>
        internal static string MSG1251 {
            get {
                return ResourceManager.GetString("MSG1251", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caduq updated last readings = {0}.
        /// </summary>
        internal static string MSG1252 {
            get {
                return ResourceManager.GetString("MSG1252", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caduq with index = {0} not found..
        /// </summary>
        internal static string MSG1253 {
            get {
                return ResourceManager.GetString("MSG1253", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for caduq last read value..
        /// </summary>
        internal static string MSG1254 {
            get {
                return ResourceManager.GetString("MSG1254", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not add accounts columns..
        /// </summary>
        internal static string MSG1255 {
            get {
                return ResourceManager.GetString("MSG1255", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not add caduq columns..
        /// </summary>
        internal static string MSG1256 {
            get {
                return ResourceManager.GetString("MSG1256", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not get caduq cadq_id = {0}..
        /// </summary>
        internal static string MSG1257 {
            get {
                return ResourceManager.GetString("MSG1257", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not get caduq acc_id = {0}..
        /// </summary>
        internal static string MSG1258 {
            get {
                return ResourceManager.GetString("MSG1258", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not get accounts accs_id = {0}..
        /// </summary>
        internal static string MSG1259 {
            get {
                return ResourceManager.GetString("MSG1259", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y += value is contained in x sorted list, but duplicate x not support..
        /// </summary>
        internal static string MSG126 {
            get {
                return ResourceManager.GetString("MSG126", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database access caduq number {0}  error..
        /// </summary>
        internal static string MSG1260 {
            get {
                return ResourceManager.GetString("MSG1260", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not add new Caduq dataset colums..
        /// </summary>
        internal static string MSG1261 {
            get {
                return ResourceManager.GetString("MSG1261", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get readings at position  {0} result null  error..
        /// </summary>
        internal static string MSG1262 {
            get {
                return ResourceManager.GetString("MSG1262", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not add reading value...
        /// </summary>
        internal static string MSG1263 {
            get {
                return ResourceManager.GetString("MSG1263", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for add reading...
        /// </summary>
        internal static string MSG1264 {
            get {
                return ResourceManager.GetString("MSG1264", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not update database for remove reading...
        /// </summary>
        internal static string MSG1265 {
            get {
                return ResourceManager.GetString("MSG1265", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not init readings item; caduqname  = {0}, charname  = {1}...
        /// </summary>
        internal static string MSG1266 {
            get {
                return ResourceManager.GetString("MSG1266", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info TypeId:{0}; ParrentId:{1}; ItemId:{2}; ItemText:{3}; ItemData:{4}..
        /// </summary>
        internal static string MSG1267 {
            get {
                return ResourceManager.GetString("MSG1267", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I can not get children nodes (the node includes the Array).
        /// </summary>
        internal static string MSG1268 {
            get {
                return ResourceManager.GetString("MSG1268", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client add caduq request..
        /// </summary>
        internal static string MSG1269 {
            get {
                return ResourceManager.GetString("MSG1269", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Units code should match a template##.
        /// </summary>
        internal static string MSG127 {
            get {
                return ResourceManager.GetString("MSG127", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client remove caduq request..
        /// </summary>
        internal static string MSG1270 {
            get {
                return ResourceManager.GetString("MSG1270", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client update caduq request..
        /// </summary>
        internal static string MSG1271 {
            get {
                return ResourceManager.GetString("MSG1271", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client add caduq reading request..
        /// </summary>
        internal static string MSG1272 {
            get {
                return ResourceManager.GetString("MSG1272", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client remove caduq reading request..
        /// </summary>
        internal static string MSG1273 {
            get {
                return ResourceManager.GetString("MSG1273", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not complete client update caduq reading request..
        /// </summary>
        internal static string MSG1274 {
            get {
                return ResourceManager.GetString("MSG1274", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot complete client get caduq data request..
        /// </summary>
        internal static string MSG1275 {
            get {
                return ResourceManager.GetString("MSG1275", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot complete client get caduq readings request..
        /// </summary>
        internal static string MSG1276 {
            get {
                return ResourceManager.GetString("MSG1276", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot get caduq data..
        /// </summary>
        internal static string MSG1277 {
            get {
                return ResourceManager.GetString("MSG1277", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot get caduq reading data..
        /// </summary>
        internal static string MSG1278 {
            get {
                return ResourceManager.GetString("MSG1278", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot get caduq reading reverse data..
        /// </summary>
        internal static string MSG1279 {
            get {
                return ResourceManager.GetString("MSG1279", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimal service version for client = {0}, current server version = {1}.
        /// </summary>
        internal static string MSG128 {
            get {
                return ResourceManager.GetString("MSG128", resourceCulture);
            }
        }
        
        internal static string MSG1280 {
            get {
                return ResourceManager.GetString("MSG1280", resourceCulture);
            }
        }
        
        internal static string MSG1281 {
            get {
                return ResourceManager.GetString("MSG1281", resourceCulture);
            }
        }
        
        internal static string MSG1282 {
            get {
                return ResourceManager.GetString("MSG1282", resourceCulture);
            }
        }
        
        internal static string MSG1283 {
            get {
                return ResourceManager.GetString("MSG1283", resourceCulture);
            }
        }
        
        internal static string MSG1284 {
            get {
                return ResourceManager.GetString("MSG1284", resourceCulture);
            }
        }
        
        internal static string MSG1285 {
            get {
                return ResourceManager.GetString("MSG1285", resourceCulture);
            }
        }
        
        internal static string MSG1286 {
            get {
                return ResourceManager.GetString("MSG1286", resourceCulture);
            }
        }
        
        internal static string MSG1287 {
            get {
                return ResourceManager.GetString("MSG1287", resourceCulture);
            }
        }
        
        internal static string MSG1288 {
            get {
                return ResourceManager.GetString("MSG1288", resourceCulture);
            }
        }
        
        internal static string MSG1289 {
            get {
                return ResourceManager.GetString("MSG1289", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimal service version for server = {0}, current client version = {1}.
        /// </summary>
        internal static string MSG129 {
            get {
                return ResourceManager.GetString("MSG129", resourceCulture);
            }
        }
        
        internal static string MSG1290 {
            get {
                return ResourceManager.GetString("MSG1290", resourceCulture);
            }
        }
        
        internal static string MSG1291 {
            get {
                return ResourceManager.GetString("MSG1291", resourceCulture);
            }
        }
        
        internal static string MSG1292 {
            get {
                return ResourceManager.GetString("MSG1292", resourceCulture);
            }
        }
        
        internal static string MSG1293 {
            get {
                return ResourceManager.GetString("MSG1293", resourceCulture);
            }
        }
        
        internal static string MSG1294 {
            get {
                return ResourceManager.GetString("MSG1294", resourceCulture);
            }
        }
        
        internal static string MSG1295 {
            get {
                return ResourceManager.GetString("MSG1295", resourceCulture);
            }
        }
        
        internal static string MSG1296 {
            get {
                return ResourceManager.GetString("MSG1296", resourceCulture);
            }
        }
        
        internal static string MSG1297 {
            get {
                return ResourceManager.GetString("MSG1297", resourceCulture);
            }
        }
        
        internal static string MSG1298 {
            get {
                return ResourceManager.GetString("MSG1298", resourceCulture);
            }
        }
        
        internal static string MSG1299 {
            get {
                return ResourceManager.GetString("MSG1299", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are {0} charts without series..
        /// </summary>
        internal static string MSG130 {
            get {
                return ResourceManager.GetString("MSG130", resourceCulture);
            }
        }
        
        internal static string MSG1300 {
            get {
                return ResourceManager.GetString("MSG1300", resourceCulture);
            }
        }
        
        internal static string MSG1301 {
            get {
                return ResourceManager.GetString("MSG1301", resourceCulture);
            }
        }
        
        internal static string MSG1302 {
            get {
                return ResourceManager.GetString("MSG1302", resourceCulture);
            }
        }
        
        internal static string MSG1303 {
            get {
                return ResourceManager.GetString("MSG1303", resourceCulture);
            }
        }
        
        internal static string MSG1304 {
            get {
                return ResourceManager.GetString("MSG1304", resourceCulture);
            }
        }
        
        internal static string MSG1305 {
            get {
                return ResourceManager.GetString("MSG1305", resourceCulture);
            }
        }
        
        internal static string MSG1306 {
            get {
                return ResourceManager.GetString("MSG1306", resourceCulture);
            }
        }
        
        internal static string MSG1307 {
            get {
                return ResourceManager.GetString("MSG1307", resourceCulture);
            }
        }
        
        internal static string MSG1308 {
            get {
                return ResourceManager.GetString("MSG1308", resourceCulture);
            }
        }
        
        internal static string MSG1309 {
            get {
                return ResourceManager.GetString("MSG1309", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are {0} charts..
        /// </summary>
        internal static string MSG131 {
            get {
                return ResourceManager.GetString("MSG131", resourceCulture);
            }
        }
        
        internal static string MSG1310 {
            get {
                return ResourceManager.GetString("MSG1310", resourceCulture);
            }
        }
        
        internal static string MSG1311 {
            get {
                return ResourceManager.GetString("MSG1311", resourceCulture);
            }
        }
        
        internal static string MSG1312 {
            get {
                return ResourceManager.GetString("MSG1312", resourceCulture);
            }
        }
        
        internal static string MSG1313 {
            get {
                return ResourceManager.GetString("MSG1313", resourceCulture);
            }
        }
        
        internal static string MSG1314 {
            get {
                return ResourceManager.GetString("MSG1314", resourceCulture);
            }
        }
        
        internal static string MSG1315 {
            get {
                return ResourceManager.GetString("MSG1315", resourceCulture);
            }
        }
        
        internal static string MSG1316 {
            get {
                return ResourceManager.GetString("MSG1316", resourceCulture);
            }
        }
        
        internal static string MSG1317 {
            get {
                return ResourceManager.GetString("MSG1317", resourceCulture);
            }
        }
        
        internal static string MSG1318 {
            get {
                return ResourceManager.GetString("MSG1318", resourceCulture);
            }
        }
        
        internal static string MSG1319 {
            get {
                return ResourceManager.GetString("MSG1319", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart is null..
        /// </summary>
        internal static string MSG132 {
            get {
                return ResourceManager.GetString("MSG132", resourceCulture);
            }
        }
        
        internal static string MSG1320 {
            get {
                return ResourceManager.GetString("MSG1320", resourceCulture);
            }
        }
        
        internal static string MSG1321 {
            get {
                return ResourceManager.GetString("MSG1321", resourceCulture);
            }
        }
        
        internal static string MSG1322 {
            get {
                return ResourceManager.GetString("MSG1322", resourceCulture);
            }
        }
        
        internal static string MSG1323 {
            get {
                return ResourceManager.GetString("MSG1323", resourceCulture);
            }
        }
        
        internal static string MSG1324 {
            get {
                return ResourceManager.GetString("MSG1324", resourceCulture);
            }
        }
        
        internal static string MSG1325 {
            get {
                return ResourceManager.GetString("MSG1325", resourceCulture);
            }
        }
        
        internal static string MSG1326 {
            get {
                return ResourceManager.GetString("MSG1326", resourceCulture);
            }
        }
        
        internal static string MSG1327 {
            get {
                return ResourceManager.GetString("MSG1327", resourceCulture);
            }
        }
        
        internal static string MSG1328 {
            get {
                return ResourceManager.GetString("MSG1328", resourceCulture);
            }
        }
        
        internal static string MSG1329 {
            get {
                return ResourceManager.GetString("MSG1329", resourceCulture);
            }
        }
        
        internal static string MSG1330 {
            get {
                return ResourceManager.GetString("MSG1330", resourceCulture);
            }
        }
        
        internal static string MSG1331 {
            get {
                return ResourceManager.GetString("MSG1331", resourceCulture);
            }
        }
        
        internal static string MSG1332 {
            get {
                return ResourceManager.GetString("MSG1332", resourceCulture);
            }
        }
        
        internal static string MSG1333 {
            get {
                return ResourceManager.GetString("MSG1333", resourceCulture);
            }
        }
        
        internal static string MSG1334 {
            get {
                return ResourceManager.GetString("MSG1334", resourceCulture);
            }
        }
        
        internal static string MSG1335 {
            get {
                return ResourceManager.GetString("MSG1335", resourceCulture);
            }
        }
        
        internal static string MSG1336 {
            get {
                return ResourceManager.GetString("MSG1336", resourceCulture);
            }
        }
        
        internal static string MSG1337 {
            get {
                return ResourceManager.GetString("MSG1337", resourceCulture);
            }
        }
        
        internal static string MSG1338 {
            get {
                return ResourceManager.GetString("MSG1338", resourceCulture);
            }
        }
        
        internal static string MSG1339 {
            get {
                return ResourceManager.GetString("MSG1339", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QUANT data count = {0} USO data count = {1} Page data count = {2} Page count = {3}.
        /// </summary>
        internal static string MSG134 {
            get {
                return ResourceManager.GetString("MSG134", resourceCulture);
            }
        }
        
        internal static string MSG1340 {
            get {
                return ResourceManager.GetString("MSG1340", resourceCulture);
            }
        }
        
        internal static string MSG1341 {
            get {
                return ResourceManager.GetString("MSG1341", resourceCulture);
            }
        }
        
        internal static string MSG1342 {
            get {
                return ResourceManager.GetString("MSG1342", resourceCulture);
            }
        }
        
        internal static string MSG1343 {
            get {
                return ResourceManager.GetString("MSG1343", resourceCulture);
            }
        }
        
        internal static string MSG1344 {
            get {
                return ResourceManager.GetString("MSG1344", resourceCulture);
            }
        }
        
        internal static string MSG1345 {
            get {
                return ResourceManager.GetString("MSG1345", resourceCulture);
            }
        }
        
        internal static string MSG1346 {
            get {
                return ResourceManager.GetString("MSG1346", resourceCulture);
            }
        }
        
        internal static string MSG1347 {
            get {
                return ResourceManager.GetString("MSG1347", resourceCulture);
            }
        }
        
        internal static string MSG1348 {
            get {
                return ResourceManager.GetString("MSG1348", resourceCulture);
            }
        }
        
        internal static string MSG1349 {
            get {
                return ResourceManager.GetString("MSG1349", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not processed.
        /// </summary>
        internal static string MSG135 {
            get {
                return ResourceManager.GetString("MSG135", resourceCulture);
            }
        }
        
        internal static string MSG1350 {
            get {
                return ResourceManager.GetString("MSG1350", resourceCulture);
            }
        }
        
        internal static string MSG1351 {
            get {
                return ResourceManager.GetString("MSG1351", resourceCulture);
            }
        }
        
        internal static string MSG1352 {
            get {
                return ResourceManager.GetString("MSG1352", resourceCulture);
            }
        }
        
        internal static string MSG1353 {
            get {
                return ResourceManager.GetString("MSG1353", resourceCulture);
            }
        }
        
        internal static string MSG1354 {
            get {
                return ResourceManager.GetString("MSG1354", resourceCulture);
            }
        }
        
        internal static string MSG1355 {
            get {
                return ResourceManager.GetString("MSG1355", resourceCulture);
            }
        }
        
        internal static string MSG1356 {
            get {
                return ResourceManager.GetString("MSG1356", resourceCulture);
            }
        }
        
        internal static string MSG1357 {
            get {
                return ResourceManager.GetString("MSG1357", resourceCulture);
            }
        }
        
        internal static string MSG1358 {
            get {
                return ResourceManager.GetString("MSG1358", resourceCulture);
            }
        }
        
        internal static string MSG1359 {
            get {
                return ResourceManager.GetString("MSG1359", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing.
        /// </summary>
        internal static string MSG136 {
            get {
                return ResourceManager.GetString("MSG136", resourceCulture);
            }
        }
        
        internal static string MSG1360 {
            get {
                return ResourceManager.GetString("MSG1360", resourceCulture);
            }
        }
        
        internal static string MSG1361 {
            get {
                return ResourceManager.GetString("MSG1361", resourceCulture);
            }
        }
        
        internal static string MSG1362 {
            get {
                return ResourceManager.GetString("MSG1362", resourceCulture);
            }
        }
        
        internal static string MSG1363 {
            get {
                return ResourceManager.GetString("MSG1363", resourceCulture);
            }
        }
        
        internal static string MSG1364 {
            get {
                return ResourceManager.GetString("MSG1364", resourceCulture);
            }
        }
        
        internal static string MSG1365 {
            get {
                return ResourceManager.GetString("MSG1365", resourceCulture);
            }
        }
        
        internal static string MSG1366 {
            get {
                return ResourceManager.GetString("MSG1366", resourceCulture);
            }
        }
        
        internal static string MSG1367 {
            get {
                return ResourceManager.GetString("MSG1367", resourceCulture);
            }
        }
        
        internal static string MSG1368 {
            get {
                return ResourceManager.GetString("MSG1368", resourceCulture);
            }
        }
        
        internal static string MSG1369 {
            get {
                return ResourceManager.GetString("MSG1369", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page {0} completed NOT written to database.
        /// </summary>
        internal static string MSG137 {
            get {
                return ResourceManager.GetString("MSG137", resourceCulture);
            }
        }
        
        internal static string MSG1370 {
            get {
                return ResourceManager.GetString("MSG1370", resourceCulture);
            }
        }
        
        internal static string MSG1371 {
            get {
                return ResourceManager.GetString("MSG1371", resourceCulture);
            }
        }
        
        internal static string MSG1372 {
            get {
                return ResourceManager.GetString("MSG1372", resourceCulture);
            }
        }
        
        internal static string MSG1373 {
            get {
                return ResourceManager.GetString("MSG1373", resourceCulture);
            }
        }
        
        internal static string MSG1374 {
            get {
                return ResourceManager.GetString("MSG1374", resourceCulture);
            }
        }
        
        internal static string MSG1375 {
            get {
                return ResourceManager.GetString("MSG1375", resourceCulture);
            }
        }
        
        internal static string MSG1376 {
            get {
                return ResourceManager.GetString("MSG1376", resourceCulture);
            }
        }
        
        internal static string MSG1377 {
            get {
                return ResourceManager.GetString("MSG1377", resourceCulture);
            }
        }
        
        internal static string MSG1378 {
            get {
                return ResourceManager.GetString("MSG1378", resourceCulture);
            }
        }
        
        internal static string MSG1379 {
            get {
                return ResourceManager.GetString("MSG1379", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page {0} completed written to database.
        /// </summary>
        internal static string MSG138 {
            get {
                return ResourceManager.GetString("MSG138", resourceCulture);
            }
        }
        
        internal static string MSG1380 {
            get {
                return ResourceManager.GetString("MSG1380", resourceCulture);
            }
        }
        
        internal static string MSG1381 {
            get {
                return ResourceManager.GetString("MSG1381", resourceCulture);
            }
        }
        
        internal static string MSG1382 {
            get {
                return ResourceManager.GetString("MSG1382", resourceCulture);
            }
        }
        
        internal static string MSG1383 {
            get {
                return ResourceManager.GetString("MSG1383", resourceCulture);
            }
        }
        
        internal static string MSG1384 {
            get {
                return ResourceManager.GetString("MSG1384", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info TypeId:{0}; ParrentId:{1}; ItemId:{2}; ItemText:{3}; ItemData:{4}; ItemData2:{5}; ItemData3:{6}; ItemData4:{7}; ItemData5:{8}.
        /// </summary>
        internal static string MSG1385 {
            get {
                return ResourceManager.GetString("MSG1385", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collection index position = {0} out of range, collection count = {1}.
        /// </summary>
        internal static string MSG1386 {
            get {
                return ResourceManager.GetString("MSG1386", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty parser defined..
        /// </summary>
        internal static string MSG1387 {
            get {
                return ResourceManager.GetString("MSG1387", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB path can be null or empty..
        /// </summary>
        internal static string MSG1388 {
            get {
                return ResourceManager.GetString("MSG1388", resourceCulture);
            }
        }
    }
}
