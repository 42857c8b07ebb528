#pragma warning disable 1591

namespace IxtaVex.Strings {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class DataNetStrings {

        /// <summary>
        ///   Looks up a localized string similar to Body&apos;张力&apos; is not defined. Assume 0..
        /// </summary>
        internal static string MSG1389 {
            get {
                return ResourceManager.GetString("MSG1389", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MySql 連接字串是未設定的。.
        /// </summary>
        internal static string MSG139 {
            get {
                return ResourceManager.GetString("MSG139", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Body&apos;張力&apos; property is not defined. System assumes 0..
        /// </summary>
        internal static string MSG1390 {
            get {
                return ResourceManager.GetString("MSG1390", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Body&apos;降壓係數&apos; is not defined.  Assume 1..
        /// </summary>
        internal static string MSG1391 {
            get {
                return ResourceManager.GetString("MSG1391", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Body&apos;降壓係數&apos; property is not defined. System assumes 1..
        /// </summary>
        internal static string MSG1392 {
            get {
                return ResourceManager.GetString("MSG1392", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Temp is not defined. System assumes 25 C..
        /// </summary>
        internal static string MSG1393 {
            get {
                return ResourceManager.GetString("MSG1393", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discharge Air Flow is not defined. System assumes density = 1.2 kg/m3..
        /// </summary>
        internal static string MSG1394 {
            get {
                return ResourceManager.GetString("MSG1394", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Flow is not defined. System assumes density = 1.2 kg/m3..
        /// </summary>
        internal static string MSG1395 {
            get {
                return ResourceManager.GetString("MSG1395", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh Air Flow is not defined.System assumes density = 1.2 kg/m3..
        /// </summary>
        internal static string MSG1396 {
            get {
                return ResourceManager.GetString("MSG1396", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh Air Air Temp is not defined. System assumes 25 C..
        /// </summary>
        internal static string MSG1397 {
            get {
                return ResourceManager.GetString("MSG1397", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh Air Temp is not defined. System assumes 25 C..
        /// </summary>
        internal static string MSG1398 {
            get {
                return ResourceManager.GetString("MSG1398", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exhaust Air Temp is not defined. System assume 25 C of Return Air Temp..
        /// </summary>
        internal static string MSG1399 {
            get {
                return ResourceManager.GetString("MSG1399", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA fan run is not defined. Assume auto..
        /// </summary>
        internal static string MSG140 {
            get {
                return ResourceManager.GetString("MSG140", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exhaust Air Enthalpy is not defined. Assume it is from real time Temp and RH..
        /// </summary>
        internal static string MSG1400 {
            get {
                return ResourceManager.GetString("MSG1400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Fan Speed is not defined.  Assume 1..
        /// </summary>
        internal static string MSG1401 {
            get {
                return ResourceManager.GetString("MSG1401", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Fan Speed property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1402 {
            get {
                return ResourceManager.GetString("MSG1402", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fan Efficiency is not defined.  Assume 1..
        /// </summary>
        internal static string MSG1403 {
            get {
                return ResourceManager.GetString("MSG1403", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fan Efficiency property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1404 {
            get {
                return ResourceManager.GetString("MSG1404", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motor Efficiency is not defined.  Assume 1..
        /// </summary>
        internal static string MSG1405 {
            get {
                return ResourceManager.GetString("MSG1405", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motor Efficiency property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1406 {
            get {
                return ResourceManager.GetString("MSG1406", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RA fan run is not defined. Assume auto..
        /// </summary>
        internal static string MSG1407 {
            get {
                return ResourceManager.GetString("MSG1407", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RA Fan Speed is not defined.Assume 1..
        /// </summary>
        internal static string MSG1408 {
            get {
                return ResourceManager.GetString("MSG1408", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RA Fan Speed is not defined. System assumes 1.
        /// </summary>
        internal static string MSG1409 {
            get {
                return ResourceManager.GetString("MSG1409", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Fan power is not define. Assume 0 kW..
        /// </summary>
        internal static string MSG141 {
            get {
                return ResourceManager.GetString("MSG141", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fan Efficiency is not defined. System assumes 1..
        /// </summary>
        internal static string MSG1410 {
            get {
                return ResourceManager.GetString("MSG1410", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RA Fan Efficiency is not defined.  Assume 1..
        /// </summary>
        internal static string MSG1411 {
            get {
                return ResourceManager.GetString("MSG1411", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RA Fan Efficiency property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1412 {
            get {
                return ResourceManager.GetString("MSG1412", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RA Motor Efficiency is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1413 {
            get {
                return ResourceManager.GetString("MSG1413", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RA Motor Efficiency property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1414 {
            get {
                return ResourceManager.GetString("MSG1414", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FA fan Run is not defined.  Assume auto..
        /// </summary>
        internal static string MSG1415 {
            get {
                return ResourceManager.GetString("MSG1415", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FA Fan Speed is not defined.  Assume auto..
        /// </summary>
        internal static string MSG1416 {
            get {
                return ResourceManager.GetString("MSG1416", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FA Fan Speed is not defined.  System assumes 1.
        /// </summary>
        internal static string MSG1417 {
            get {
                return ResourceManager.GetString("MSG1417", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FA Fan efficiency is not defined.  Assume 1..
        /// </summary>
        internal static string MSG1418 {
            get {
                return ResourceManager.GetString("MSG1418", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FA Fan Efficiency property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1419 {
            get {
                return ResourceManager.GetString("MSG1419", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA fan efficiency property is not defined. System assume 1..
        /// </summary>
        internal static string MSG142 {
            get {
                return ResourceManager.GetString("MSG142", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FA Motor Efficiency is not defined.  Assume 1.0.
        /// </summary>
        internal static string MSG1420 {
            get {
                return ResourceManager.GetString("MSG1420", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FA Motor Efficiency property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1421 {
            get {
                return ResourceManager.GetString("MSG1421", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EA Fan Run is not defined.  Assume auto..
        /// </summary>
        internal static string MSG1422 {
            get {
                return ResourceManager.GetString("MSG1422", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EA Fan Speed is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1423 {
            get {
                return ResourceManager.GetString("MSG1423", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EA Fan Efficiency is not defined.  Assume 1..
        /// </summary>
        internal static string MSG1424 {
            get {
                return ResourceManager.GetString("MSG1424", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EA Fan Efficiency property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1425 {
            get {
                return ResourceManager.GetString("MSG1425", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EA Motor Efficiency is not defined.  Assume 1.
        /// </summary>
        internal static string MSG1426 {
            get {
                return ResourceManager.GetString("MSG1426", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EA Motor Efficiency property is not defined. System assumes 1.
        /// </summary>
        internal static string MSG1427 {
            get {
                return ResourceManager.GetString("MSG1427", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Motor Efficiency is not defined.  Assume 1..
        /// </summary>
        internal static string MSG1428 {
            get {
                return ResourceManager.GetString("MSG1428", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Motor Efficiency property is not defined.  System assumes 1..
        /// </summary>
        internal static string MSG1429 {
            get {
                return ResourceManager.GetString("MSG1429", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CCT is not defined.
        /// </summary>
        internal static string MSG1430 {
            get {
                return ResourceManager.GetString("MSG1430", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hot water valve controller is not defined.  Assume auto..
        /// </summary>
        internal static string MSG1431 {
            get {
                return ResourceManager.GetString("MSG1431", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hot Water Valve is not defined.  Assume auto..
        /// </summary>
        internal static string MSG1432 {
            get {
                return ResourceManager.GetString("MSG1432", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hot Water Valve is not defined.  System assumes 1.
        /// </summary>
        internal static string MSG1433 {
            get {
                return ResourceManager.GetString("MSG1433", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chilled water valve controller is not defined.  Assume auto..
        /// </summary>
        internal static string MSG1434 {
            get {
                return ResourceManager.GetString("MSG1434", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Static pressure is not defined. System assume it equal to Outlet Static Pressure..
        /// </summary>
        internal static string MSG1435 {
            get {
                return ResourceManager.GetString("MSG1435", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mixed air static pressure is not defined. System assume it equal to Return Air Static pressure.
        /// </summary>
        internal static string MSG1436 {
            get {
                return ResourceManager.GetString("MSG1436", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heating coil static pressure is not defined. System assume it equal to Mixed air static pressure..
        /// </summary>
        internal static string MSG1437 {
            get {
                return ResourceManager.GetString("MSG1437", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cooling coil static pressure is not defined. System assume it equal to Mixed air static pressure..
        /// </summary>
        internal static string MSG1438 {
            get {
                return ResourceManager.GetString("MSG1438", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inlet Static pressure is not defined. System assume it equal to Cooling coil static pressure.
        /// </summary>
        internal static string MSG1439 {
            get {
                return ResourceManager.GetString("MSG1439", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to open project..
        /// </summary>
        internal static string MSG144 {
            get {
                return ResourceManager.GetString("MSG144", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlet Static pressure is not defined. System assume it equal to Inlet Static pressure..
        /// </summary>
        internal static string MSG1440 {
            get {
                return ResourceManager.GetString("MSG1440", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating coil static pressure is not defined. System assume it equal to Heating coil static pressure..
        /// </summary>
        internal static string MSG1441 {
            get {
                return ResourceManager.GetString("MSG1441", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reheating coil static pressure is not defined. System assume it equal to Cooling coil static pressure..
        /// </summary>
        internal static string MSG1442 {
            get {
                return ResourceManager.GetString("MSG1442", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Averaging Cooling Temp is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1443 {
            get {
                return ResourceManager.GetString("MSG1443", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply Air Delivery Temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1444 {
            get {
                return ResourceManager.GetString("MSG1444", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Dry Bulb Temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1445 {
            get {
                return ResourceManager.GetString("MSG1445", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Relative Humidity is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1446 {
            get {
                return ResourceManager.GetString("MSG1446", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh Air Dry bulb Temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1447 {
            get {
                return ResourceManager.GetString("MSG1447", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh Air Relative Humidity is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1448 {
            get {
                return ResourceManager.GetString("MSG1448", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform An Initial Simulation..
        /// </summary>
        internal static string MSG1449 {
            get {
                return ResourceManager.GetString("MSG1449", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating coil controller is not defined.  Assume auto..
        /// </summary>
        internal static string MSG145 {
            get {
                return ResourceManager.GetString("MSG145", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source Energy Factor is not defined. System assumes 15%..
        /// </summary>
        internal static string MSG1450 {
            get {
                return ResourceManager.GetString("MSG1450", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 只將-{0}-數據點轉換為。.
        /// </summary>
        internal static string MSG1451 {
            get {
                return ResourceManager.GetString("MSG1451", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cooling coil controller is not defined.  Assume auto..
        /// </summary>
        internal static string MSG1452 {
            get {
                return ResourceManager.GetString("MSG1452", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reheating coil controller is not defined.  Assume auto..
        /// </summary>
        internal static string MSG1453 {
            get {
                return ResourceManager.GetString("MSG1453", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum damper controller controller is not defined. Assume auto..
        /// </summary>
        internal static string MSG1454 {
            get {
                return ResourceManager.GetString("MSG1454", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum damper for outdoor air mass flow rate is not defined.System assumes 1.
        /// </summary>
        internal static string MSG1455 {
            get {
                return ResourceManager.GetString("MSG1455", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reheating Degree C per hour is not defined. System assume -1.
        /// </summary>
        internal static string MSG1456 {
            get {
                return ResourceManager.GetString("MSG1456", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter valid temperature value..
        /// </summary>
        internal static string MSG1457 {
            get {
                return ResourceManager.GetString("MSG1457", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter valid humidity value..
        /// </summary>
        internal static string MSG1458 {
            get {
                return ResourceManager.GetString("MSG1458", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter valid Pascal value..
        /// </summary>
        internal static string MSG1459 {
            get {
                return ResourceManager.GetString("MSG1459", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outside air mass flow rate is not defined. Assume 0.
        /// </summary>
        internal static string MSG146 {
            get {
                return ResourceManager.GetString("MSG146", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select AHU component coningwear in bottom right set..
        /// </summary>
        internal static string MSG1460 {
            get {
                return ResourceManager.GetString("MSG1460", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 溫度不能是負值。.
        /// </summary>
        internal static string MSG1461 {
            get {
                return ResourceManager.GetString("MSG1461", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 相對濕度不能是負值。.
        /// </summary>
        internal static string MSG1462 {
            get {
                return ResourceManager.GetString("MSG1462", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 壓力不能是負值。.
        /// </summary>
        internal static string MSG1463 {
            get {
                return ResourceManager.GetString("MSG1463", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 達西水頭損失係數不能是負值。.
        /// </summary>
        internal static string MSG1464 {
            get {
                return ResourceManager.GetString("MSG1464", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [Function]:{0}, 參數:{1}.
        /// </summary>
        internal static string MSG1465 {
            get {
                return ResourceManager.GetString("MSG1465", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string MSG1466 {
            get {
                return ResourceManager.GetString("MSG1466", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select AHU component..
        /// </summary>
        internal static string MSG1467 {
            get {
                return ResourceManager.GetString("MSG1467", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter valid horsepower value..
        /// </summary>
        internal static string MSG1468 {
            get {
                return ResourceManager.GetString("MSG1468", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select only one Confining Wear in the 2nd level..
        /// </summary>
        internal static string MSG1469 {
            get {
                return ResourceManager.GetString("MSG1469", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to delete the project, please shut down the project first.
        /// </summary>
        internal static string MSG147 {
            get {
                return ResourceManager.GetString("MSG147", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not scan this device copy..
        /// </summary>
        internal static string MSG1470 {
            get {
                return ResourceManager.GetString("MSG1470", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This AHU component is not in the diagram..
        /// </summary>
        internal static string MSG1471 {
            get {
                return ResourceManager.GetString("MSG1471", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter valid SPI value..
        /// </summary>
        internal static string MSG1472 {
            get {
                return ResourceManager.GetString("MSG1472", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 當前數據庫與任務中的描述不匹配。.
        /// </summary>
        internal static string MSG1473 {
            get {
                return ResourceManager.GetString("MSG1473", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 本月電費將顯示在電費設置中.
        /// </summary>
        internal static string MSG1474 {
            get {
                return ResourceManager.GetString("MSG1474", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Is Saved To Server.
        /// </summary>
        internal static string MSG1475 {
            get {
                return ResourceManager.GetString("MSG1475", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected AHU Qty must be a positive integer.
        /// </summary>
        internal static string MSG1476 {
            get {
                return ResourceManager.GetString("MSG1476", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to These AHU has not initially simulated yet. WATER SIDE ENERGY SAVING Cannot Be Performed..
        /// </summary>
        internal static string MSG1477 {
            get {
                return ResourceManager.GetString("MSG1477", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no simulated data found. Please try again. The .INP file would be retained..
        /// </summary>
        internal static string MSG1478 {
            get {
                return ResourceManager.GetString("MSG1478", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hot Deck reset type is not defined. Assume summer design heating Supply Air Temp..
        /// </summary>
        internal static string MSG1479 {
            get {
                return ResourceManager.GetString("MSG1479", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to create project.
        /// </summary>
        internal static string MSG148 {
            get {
                return ResourceManager.GetString("MSG148", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hot Deck Reset to Return Air Temp Offset is not defined. System assume 10..
        /// </summary>
        internal static string MSG1480 {
            get {
                return ResourceManager.GetString("MSG1480", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 鍵入隔離斷口的泄漏率。.
        /// </summary>
        internal static string MSG1481 {
            get {
                return ResourceManager.GetString("MSG1481", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Fan VFD power of adjustable speed is not defined.Assume it is a constant speed fans.
        /// </summary>
        internal static string MSG1482 {
            get {
                return ResourceManager.GetString("MSG1482", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter valid power breakdown value..
        /// </summary>
        internal static string MSG1483 {
            get {
                return ResourceManager.GetString("MSG1483", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply Fan VFD power of adjustable speed is not defined.Assume it is a constant speed fans.
        /// </summary>
        internal static string MSG1484 {
            get {
                return ResourceManager.GetString("MSG1484", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outdoor Flow Rate Measurement method and Book value (CFM/Damper%) are not defined at the same time. Their values would set to be default values..
        /// </summary>
        internal static string MSG1485 {
            get {
                return ResourceManager.GetString("MSG1485", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Flow Rate Measurement method and Book value (CFM/Damper%) are not defined at the same time. Their values would set to be default values..
        /// </summary>
        internal static string MSG1486 {
            get {
                return ResourceManager.GetString("MSG1486", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exhaust Flow Rate Measurement method and Book value (CFM/Damper%) are not defined at the same time. Their values would set to be default values..
        /// </summary>
        internal static string MSG1487 {
            get {
                return ResourceManager.GetString("MSG1487", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Fan Busbar Power is not defined. Assume 0..
        /// </summary>
        internal static string MSG1488 {
            get {
                return ResourceManager.GetString("MSG1488", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA VFD power of adjustable speed is not defined. Assume it is a constant speed SA fan..
        /// </summary>
        internal static string MSG1489 {
            get {
                return ResourceManager.GetString("MSG1489", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to add new project.
        /// </summary>
        internal static string MSG149 {
            get {
                return ResourceManager.GetString("MSG149", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請輸入斷口的泄漏率。.
        /// </summary>
        internal static string MSG1491 {
            get {
                return ResourceManager.GetString("MSG1491", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter the number..
        /// </summary>
        internal static string MSG1492 {
            get {
                return ResourceManager.GetString("MSG1492", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FosDev.json：File does not included in the current project..
        /// </summary>
        internal static string MSG1493 {
            get {
                return ResourceManager.GetString("MSG1493", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outdoor Flow Rate Measurement method and Book value (CFM/Damper%) are not defined at the same time. System assumes it is outdoor air mass flow rate..
        /// </summary>
        internal static string MSG1494 {
            get {
                return ResourceManager.GetString("MSG1494", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outdoor Flow Rate Measurement method and Book value (CFM/Damper%) are not defined at the same time. System assumes it is no outdoor air mass flow rate..
        /// </summary>
        internal static string MSG1495 {
            get {
                return ResourceManager.GetString("MSG1495", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請選擇-下水管結構類型。.
        /// </summary>
        internal static string MSG1496 {
            get {
                return ResourceManager.GetString("MSG1496", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Humidity is not defined. Assume outlet = inlet..
        /// </summary>
        internal static string MSG1497 {
            get {
                return ResourceManager.GetString("MSG1497", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature of Leaving Chilled Water for Controller is not defined.  Assume auto.
        /// </summary>
        internal static string MSG1498 {
            get {
                return ResourceManager.GetString("MSG1498", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Temp is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1499 {
            get {
                return ResourceManager.GetString("MSG1499", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to F2000-Err: PresentReading is not defined..
        /// </summary>
        internal static string MSG150 {
            get {
                return ResourceManager.GetString("MSG150", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Flow is not defined. System assumes return air flow = supply air flow..
        /// </summary>
        internal static string MSG1500 {
            get {
                return ResourceManager.GetString("MSG1500", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exhaust/Relief Air Humidity is not defined. Assume return air humidity = outlet air humidity or Testing->DA humidity ratio..
        /// </summary>
        internal static string MSG1501 {
            get {
                return ResourceManager.GetString("MSG1501", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 機器編號是遺失的..
        /// </summary>
        internal static string MSG1502 {
            get {
                return ResourceManager.GetString("MSG1502", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter SAT Reset Range..
        /// </summary>
        internal static string MSG1503 {
            get {
                return ResourceManager.GetString("MSG1503", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAT Reset Range should be positive value -&gt; temperature difference..
        /// </summary>
        internal static string MSG1504 {
            get {
                return ResourceManager.GetString("MSG1504", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing Reheat is not defined. Assume 0 k/s..
        /// </summary>
        internal static string MSG1505 {
            get {
                return ResourceManager.GetString("MSG1505", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing Cooling is not defined. Assume 0 k/s..
        /// </summary>
        internal static string MSG1506 {
            get {
                return ResourceManager.GetString("MSG1506", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Units with Reset Controls are not defined. Assume none reset..
        /// </summary>
        internal static string MSG1507 {
            get {
                return ResourceManager.GetString("MSG1507", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lost/leaked Flow rates.Assume there is no Lost/leaked flow..
        /// </summary>
        internal static string MSG1508 {
            get {
                return ResourceManager.GetString("MSG1508", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請填寫名稱。.
        /// </summary>
        internal static string MSG1509 {
            get {
                return ResourceManager.GetString("MSG1509", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA VFD is not defined. Assume 1..
        /// </summary>
        internal static string MSG151 {
            get {
                return ResourceManager.GetString("MSG151", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing Device value is not defined. Assume it is no testing result.
        /// </summary>
        internal static string MSG1510 {
            get {
                return ResourceManager.GetString("MSG1510", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motor Efficiency is not defined. Assume it is nonlinear relationship between motor efficiency and output power ..
        /// </summary>
        internal static string MSG1511 {
            get {
                return ResourceManager.GetString("MSG1511", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heating coil type is not defined. Assume heating coil is the heat exchanger of boiler heater from the central plant..
        /// </summary>
        internal static string MSG1512 {
            get {
                return ResourceManager.GetString("MSG1512", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post Heating Coil Heat Source is not defined. System assumes Electric..
        /// </summary>
        internal static string MSG1513 {
            get {
                return ResourceManager.GetString("MSG1513", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Face Velocity is not defined.  System assumes 0..
        /// </summary>
        internal static string MSG1514 {
            get {
                return ResourceManager.GetString("MSG1514", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pre heating fan speed is not defined. System assume auto..
        /// </summary>
        internal static string MSG1515 {
            get {
                return ResourceManager.GetString("MSG1515", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pre heating fan efficiency is not defined. System assume 1.0..
        /// </summary>
        internal static string MSG1516 {
            get {
                return ResourceManager.GetString("MSG1516", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pre heating motor efficiency is not defined. System assume 1.0..
        /// </summary>
        internal static string MSG1517 {
            get {
                return ResourceManager.GetString("MSG1517", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post heating fan speed is not defined. System assume auto..
        /// </summary>
        internal static string MSG1518 {
            get {
                return ResourceManager.GetString("MSG1518", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post heating fan efficiency is not defined. System assume 1.0..
        /// </summary>
        internal static string MSG1519 {
            get {
                return ResourceManager.GetString("MSG1519", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to get user conservation data..
        /// </summary>
        internal static string MSG152 {
            get {
                return ResourceManager.GetString("MSG152", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post heating motor efficiency is not defined. System assume 1.0.
        /// </summary>
        internal static string MSG1520 {
            get {
                return ResourceManager.GetString("MSG1520", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heating coil power is not defined. System assumes 0..
        /// </summary>
        internal static string MSG1521 {
            get {
                return ResourceManager.GetString("MSG1521", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CHW handling coil area is not defined. System assume 0..
        /// </summary>
        internal static string MSG1522 {
            get {
                return ResourceManager.GetString("MSG1522", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spray Nozzles Contact Factor is not defined. System assume 0..
        /// </summary>
        internal static string MSG1523 {
            get {
                return ResourceManager.GetString("MSG1523", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spray Nozzles Wetted Area Factor is not defined. System assume 0..
        /// </summary>
        internal static string MSG1524 {
            get {
                return ResourceManager.GetString("MSG1524", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Effective area is not defined. System assume 0..
        /// </summary>
        internal static string MSG1525 {
            get {
                return ResourceManager.GetString("MSG1525", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recovery heat exchanger is not defined. Assume no recovery heat exchanger..
        /// </summary>
        internal static string MSG1526 {
            get {
                return ResourceManager.GetString("MSG1526", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Solar recovery heat exchanger is not defined. Assume no solar recovery heat exchanger..
        /// </summary>
        internal static string MSG1527 {
            get {
                return ResourceManager.GetString("MSG1527", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recovery heat exchanger is not defined. Assume no recovery heat exchanger..
        /// </summary>
        internal static string MSG1528 {
            get {
                return ResourceManager.GetString("MSG1528", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA filter is not defined. Assume no SA filter..
        /// </summary>
        internal static string MSG1529 {
            get {
                return ResourceManager.GetString("MSG1529", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Face Velocity is not defined. Assume 0..
        /// </summary>
        internal static string MSG153 {
            get {
                return ResourceManager.GetString("MSG153", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Temp is not defined. Assume outlet value = inlet value..
        /// </summary>
        internal static string MSG1530 {
            get {
                return ResourceManager.GetString("MSG1530", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA VFD power of adjustable speed is not defined. Assume it is a constant speed SA fan..
        /// </summary>
        internal static string MSG1531 {
            get {
                return ResourceManager.GetString("MSG1531", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cold Deck reset type is not defined. Assume summer design cool Supply Air Temp..
        /// </summary>
        internal static string MSG1532 {
            get {
                return ResourceManager.GetString("MSG1532", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cold Deck Reset to Return Air Temp Offset is not defined. System assume 10..
        /// </summary>
        internal static string MSG1533 {
            get {
                return ResourceManager.GetString("MSG1533", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Temp is not defined. Assume outlet value = inlet value..
        /// </summary>
        internal static string MSG1534 {
            get {
                return ResourceManager.GetString("MSG1534", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA humidity is not defined. Assume outlet value = inlet value..
        /// </summary>
        internal static string MSG1535 {
            get {
                return ResourceManager.GetString("MSG1535", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply Air Delivery Dry Bulb Temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1536 {
            get {
                return ResourceManager.GetString("MSG1536", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply Air Delivery Relative Humidity is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1537 {
            get {
                return ResourceManager.GetString("MSG1537", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to get BOX data on server..
        /// </summary>
        internal static string MSG1538 {
            get {
                return ResourceManager.GetString("MSG1538", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mixed air dry bulb temperature is not defined. System assume it equal to Return Air Temp..
        /// </summary>
        internal static string MSG1539 {
            get {
                return ResourceManager.GetString("MSG1539", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MixedModel.json：File does not exist..
        /// </summary>
        internal static string MSG154 {
            get {
                return ResourceManager.GetString("MSG154", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mixed air Enthalpy is not defined. System assume Mixed dry bulb air temperature and relative humidity..
        /// </summary>
        internal static string MSG1540 {
            get {
                return ResourceManager.GetString("MSG1540", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heating coil discharge dry bulb air temperature is not defined. System assume SA Temp..
        /// </summary>
        internal static string MSG1541 {
            get {
                return ResourceManager.GetString("MSG1541", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heating coil discharge dry relative humidity is not defined. System assume SA humidity..
        /// </summary>
        internal static string MSG1542 {
            get {
                return ResourceManager.GetString("MSG1542", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heating coil discharge Enthalpy is not defined. System assume Heating coil discharge dry bulb air temperature and relative humidity..
        /// </summary>
        internal static string MSG1543 {
            get {
                return ResourceManager.GetString("MSG1543", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cooling coil discharge dry bulb air temperature is not defined. System assume SA Temp..
        /// </summary>
        internal static string MSG1544 {
            get {
                return ResourceManager.GetString("MSG1544", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cooling coil discharge dry relative humidity is not defined. System assume SA humidity..
        /// </summary>
        internal static string MSG1545 {
            get {
                return ResourceManager.GetString("MSG1545", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cooling coil discharge Enthalpy is not defined. System assume Cooling coil discharge dry bulb air temperature and relative humidity..
        /// </summary>
        internal static string MSG1546 {
            get {
                return ResourceManager.GetString("MSG1546", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlet air dry bulb temperature is not defined. System assume it same as Inlet air dry bulb temperature..
        /// </summary>
        internal static string MSG1547 {
            get {
                return ResourceManager.GetString("MSG1547", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlet air relative humidity is not defined. System assume it same as Inlet air relative humidity..
        /// </summary>
        internal static string MSG1548 {
            get {
                return ResourceManager.GetString("MSG1548", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlet air Enthalpy is not defined. System assume Outlet air dry bulb air temperature and relative humidity..
        /// </summary>
        internal static string MSG1549 {
            get {
                return ResourceManager.GetString("MSG1549", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Relative Humidity is not defined.System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG155 {
            get {
                return ResourceManager.GetString("MSG155", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inlet air dry bulb temperature is not defined. System assume it same as Exhaust air temperature..
        /// </summary>
        internal static string MSG1550 {
            get {
                return ResourceManager.GetString("MSG1550", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inlet air relative humidity is not defined. System assume it same as Exhaust air relative humidity..
        /// </summary>
        internal static string MSG1551 {
            get {
                return ResourceManager.GetString("MSG1551", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inlet flow rate is not defined.System assume 0..
        /// </summary>
        internal static string MSG1552 {
            get {
                return ResourceManager.GetString("MSG1552", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inlet air Enthalpy is not defined. System assume Relief air dry bulb air temperature and relative humidity.
        /// </summary>
        internal static string MSG1553 {
            get {
                return ResourceManager.GetString("MSG1553", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply Air Fan Super Duty is not defined. System assume no SF VFD SD..
        /// </summary>
        internal static string MSG1554 {
            get {
                return ResourceManager.GetString("MSG1554", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Fan power is not define. Assume 0 kW.
        /// </summary>
        internal static string MSG1555 {
            get {
                return ResourceManager.GetString("MSG1555", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2000-Supply air temperature setpoint of VAV is not defined..
        /// </summary>
        internal static string MSG1556 {
            get {
                return ResourceManager.GetString("MSG1556", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Temperature is not defined. System assumes outlet value = inlet value .
        /// </summary>
        internal static string MSG1557 {
            get {
                return ResourceManager.GetString("MSG1557", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Humidity is not defined. System assumes outlet humidity = inlet humidity..
        /// </summary>
        internal static string MSG1558 {
            get {
                return ResourceManager.GetString("MSG1558", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discharge Temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1559 {
            get {
                return ResourceManager.GetString("MSG1559", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to F2000-Err: Updated ValueTime is not defined..
        /// </summary>
        internal static string MSG156 {
            get {
                return ResourceManager.GetString("MSG156", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discharge Humidity is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1560 {
            get {
                return ResourceManager.GetString("MSG1560", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating coil dry bulb air temperature setpoint is not defined. System assumes it is 12.8.
        /// </summary>
        internal static string MSG1561 {
            get {
                return ResourceManager.GetString("MSG1561", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating coil dry bulb air temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1562 {
            get {
                return ResourceManager.GetString("MSG1562", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discharge Pressure is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1563 {
            get {
                return ResourceManager.GetString("MSG1563", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating coil drop pressure is not defined. System assumes 0..
        /// </summary>
        internal static string MSG1564 {
            get {
                return ResourceManager.GetString("MSG1564", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inlet Chilled Water Temperature is not defined. Assume machine defulat value..
        /// </summary>
        internal static string MSG1565 {
            get {
                return ResourceManager.GetString("MSG1565", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inlet Chilled Water Pressure is not defined. Assume machine defulat value..
        /// </summary>
        internal static string MSG1566 {
            get {
                return ResourceManager.GetString("MSG1566", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chilled Water Flow Rate is not defined. Assume machine defulat value..
        /// </summary>
        internal static string MSG1567 {
            get {
                return ResourceManager.GetString("MSG1567", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inlet Pressure is not defined. Assume machine defulat value..
        /// </summary>
        internal static string MSG1568 {
            get {
                return ResourceManager.GetString("MSG1568", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outlet Chilled Wateroutlet air dry bulb air temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1569 {
            get {
                return ResourceManager.GetString("MSG1569", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Temp is not defined. System assumes 25 C.
        /// </summary>
        internal static string MSG157 {
            get {
                return ResourceManager.GetString("MSG157", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating Off Setpoint is not defined. System assumes F2000 value or 0 C/F..
        /// </summary>
        internal static string MSG1570 {
            get {
                return ResourceManager.GetString("MSG1570", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating Rated Capacity is not defined. System assumes No electric preheating capacity..
        /// </summary>
        internal static string MSG1571 {
            get {
                return ResourceManager.GetString("MSG1571", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Dry Bulb Temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1572 {
            get {
                return ResourceManager.GetString("MSG1572", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post Heating Rated Capacity is not defined. System assumes No electric preheating capacity..
        /// </summary>
        internal static string MSG1573 {
            get {
                return ResourceManager.GetString("MSG1573", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Air Relative Humidity is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1574 {
            get {
                return ResourceManager.GetString("MSG1574", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh Air Delivery Dry Bulb Temperature is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1575 {
            get {
                return ResourceManager.GetString("MSG1575", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh Air Delivery Relative Humidity is not defined. System assumes outlet value = inlet value..
        /// </summary>
        internal static string MSG1576 {
            get {
                return ResourceManager.GetString("MSG1576", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outside Air Flow is not defined. System assumes density = 1.2 kg/m3..
        /// </summary>
        internal static string MSG1577 {
            get {
                return ResourceManager.GetString("MSG1577", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 復原.
        /// </summary>
        internal static string MSG1578 {
            get {
                return ResourceManager.GetString("MSG1578", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AHU.path：File does not exist..
        /// </summary>
        internal static string MSG1579 {
            get {
                return ResourceManager.GetString("MSG1579", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to update MG data on server..
        /// </summary>
        internal static string MSG158 {
            get {
                return ResourceManager.GetString("MSG158", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post heating coil Heat Source is not defined. Assume Electric..
        /// </summary>
        internal static string MSG1580 {
            get {
                return ResourceManager.GetString("MSG1580", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elec.Heat Full Load&apos;(kW)&apos; is not defined. Assume inlet = outlet..
        /// </summary>
        internal static string MSG1581 {
            get {
                return ResourceManager.GetString("MSG1581", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pre-Heating Coil type is not defined. Asssume hot water coil..
        /// </summary>
        internal static string MSG1582 {
            get {
                return ResourceManager.GetString("MSG1582", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pre-Heating Coil Preheat Setpoint is not defined. Assume 12.8 C..
        /// </summary>
        internal static string MSG1583 {
            get {
                return ResourceManager.GetString("MSG1583", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit System is not defined. Assume English system..
        /// </summary>
        internal static string MSG1584 {
            get {
                return ResourceManager.GetString("MSG1584", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating fan speed is not defined. System assume auto..
        /// </summary>
        internal static string MSG1585 {
            get {
                return ResourceManager.GetString("MSG1585", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating fan efficiency is not defined. System assume 1.0..
        /// </summary>
        internal static string MSG1586 {
            get {
                return ResourceManager.GetString("MSG1586", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preheating motor efficiency is not defined. System assume 1.0..
        /// </summary>
        internal static string MSG1587 {
            get {
                return ResourceManager.GetString("MSG1587", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post heating fan speed is not defined. System assume auto..
        /// </summary>
        internal static string MSG1588 {
            get {
                return ResourceManager.GetString("MSG1588", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post heating fan efficiency is not defined. System assume 1.0..
        /// </summary>
        internal static string MSG1589 {
            get {
                return ResourceManager.GetString("MSG1589", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to get AHU data on server..
        /// </summary>
        internal static string MSG159 {
            get {
                return ResourceManager.GetString("MSG159", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post heating motor efficiency is not defined. System assume 1.0.
        /// </summary>
        internal static string MSG1590 {
            get {
                return ResourceManager.GetString("MSG1590", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .DC(W/m2) is not defined. Assume 0..
        /// </summary>
        internal static string MSG1591 {
            get {
                return ResourceManager.GetString("MSG1591", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type is not defined. Assume SA Fan Busbar..
        /// </summary>
        internal static string MSG1592 {
            get {
                return ResourceManager.GetString("MSG1592", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA VFD power of adjustable speed is not defined. Assume it is a constant speed SA fan.
        /// </summary>
        internal static string MSG1593 {
            get {
                return ResourceManager.GetString("MSG1593", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 一系列支持幾乎所有常見的數據庫系統.
        /// </summary>
        internal static string MSG1594 {
            get {
                return ResourceManager.GetString("MSG1594", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  ：{1}.
        /// </summary>
        internal static string MSG1595 {
            get {
                return ResourceManager.GetString("MSG1595", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to update user conservation data..
        /// </summary>
        internal static string MSG1596 {
            get {
                return ResourceManager.GetString("MSG1596", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type is not defined. Assume SA Fan Busbar..
        /// </summary>
        internal static string MSG1597 {
            get {
                return ResourceManager.GetString("MSG1597", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SA Fan Busbar Power is define. Assume 1..
        /// </summary>
        internal static string MSG1598 {
            get {
                return ResourceManager.GetString("MSG1598", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to W/m2 is define. Assume 1000..
        /// </summary>
        internal static string MSG1599 {
            get {
                return ResourceManager.GetString("MSG1599", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Post Heating Coil Type is not defined. Assume Electric heater..
        /// </summary>
        internal static string MSG160 {
            get {
                return ResourceManager.GetString("MSG160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 此服務器用戶無權創建.
        /// </summary>
        internal static string MSG1600 {
            get {
                return ResourceManager.GetString("MSG1600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無用戶帳號。.
        /// </summary>
        internal static string MSG1601 {
            get {
                return ResourceManager.GetString("MSG1601", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 創建數據庫用戶{}失敗.
        /// </summary>
        internal static string MSG1602 {
            get {
                return ResourceManager.GetString("MSG1602", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無效的執行緒類型。.
        /// </summary>
        internal static string MSG1603 {
            get {
                return ResourceManager.GetString("MSG1603", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無效的長度 {1} 對於 {0}, 應指定大小。.
        /// </summary>
        internal static string MSG1604 {
            get {
                return ResourceManager.GetString("MSG1604", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 長度規範為非法 {0} 對於 MySql 數據類型 {1}.
        /// </summary>
        internal static string MSG1605 {
            get {
                return ResourceManager.GetString("MSG1605", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 原始字束的長度需要是 {0} .
        /// </summary>
        internal static string MSG1606 {
            get {
                return ResourceManager.GetString("MSG1606", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 未指定名稱的數值項作為避免重複.
        /// </summary>
        internal static string MSG1607 {
            get {
                return ResourceManager.GetString("MSG1607", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無效的 {0} enumvalue: {1}.
        /// </summary>
        internal static string MSG1608 {
            get {
                return ResourceManager.GetString("MSG1608", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無效的安全類型 &apos;{0}&apos;.
        /// </summary>
        internal static string MSG1609 {
            get {
                return ResourceManager.GetString("MSG1609", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This function is not specified for {0}.
        /// </summary>
        internal static string MSG161 {
            get {
                return ResourceManager.GetString("MSG161", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 沒有指定的 DefinitionBlock {0} 對於 IDB {1}.
        /// </summary>
        internal static string MSG1610 {
            get {
                return ResourceManager.GetString("MSG1610", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 沒有全文搜索支持的存儲引擎 &apos;{0}&apos;.
        /// </summary>
        internal static string MSG1611 {
            get {
                return ResourceManager.GetString("MSG1611", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 存儲引擎des&apos;{0}&apos;是未知的.
        /// </summary>
        internal static string MSG1612 {
            get {
                return ResourceManager.GetString("MSG1612", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 已指定字符集 {0} 拉說明書或欄 {1}.
        /// </summary>
        internal static string MSG1613 {
            get {
                return ResourceManager.GetString("MSG1613", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 所有各項在這個明細表的必須是模式.
        /// </summary>
        internal static string MSG1614 {
            get {
                return ResourceManager.GetString("MSG1614", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 請確保客戶端訊息服務已啟動,如錯誤仍然存在, 请参阅 https://dev.mysql.com/doc/connector-net/en/connector-net-programming-prepared-statements-enabling.html.
        /// </summary>
        internal static string MSG1615 {
            get {
                return ResourceManager.GetString("MSG1615", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 不支持的字符集{0}.
        /// </summary>
        internal static string MSG1616 {
            get {
                return ResourceManager.GetString("MSG1616", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 插入包含值為{0}的行時.
        /// </summary>
        internal static string MSG1617 {
            get {
                return ResourceManager.GetString("MSG1617", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 當更新該行包含值為{0}時.
        /// </summary>
        internal static string MSG1618 {
            get {
                return ResourceManager.GetString("MSG1618", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 函數 EntityClient 自動填充，僅適用於對象（類型引用）.
        /// </summary>
        internal static string MSG1619 {
            get {
                return ResourceManager.GetString("MSG1619", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This Data Object Is Already In Use.
        /// </summary>
        internal static string MSG162 {
            get {
                return ResourceManager.GetString("MSG162", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 不支持限制.
        /// </summary>
        internal static string MSG1620 {
            get {
                return ResourceManager.GetString("MSG1620", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 限制值不能為空.
        /// </summary>
        internal static string MSG1621 {
            get {
                return ResourceManager.GetString("MSG1621", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 第1部分是必需的.
        /// </summary>
        internal static string MSG1622 {
            get {
                return ResourceManager.GetString("MSG1622", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 第2部分是不允許的.
        /// </summary>
        internal static string MSG1623 {
            get {
                return ResourceManager.GetString("MSG1623", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無有效的架構集 &apos;{0}&apos;.
        /// </summary>
        internal static string MSG1624 {
            get {
                return ResourceManager.GetString("MSG1624", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 該項目已註冊.
        /// </summary>
        internal static string MSG1625 {
            get {
                return ResourceManager.GetString("MSG1625", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 缺少MySQL服務.
        /// </summary>
        internal static string MSG1626 {
            get {
                return ResourceManager.GetString("MSG1626", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 第一級已經存在.
        /// </summary>
        internal static string MSG1627 {
            get {
                return ResourceManager.GetString("MSG1627", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 操作不成功{0}.
        /// </summary>
        internal static string MSG1628 {
            get {
                return ResourceManager.GetString("MSG1628", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 服務{0}版本{1}不支持.
        /// </summary>
        internal static string MSG1629 {
            get {
                return ResourceManager.GetString("MSG1629", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 無效的指數{0}在集合{1} 在{2}.
        /// </summary>
        internal static string MSG163 {
            get {
                return ResourceManager.GetString("MSG163", resourceCulture);
            }
        }
    }
}
