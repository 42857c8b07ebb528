/*
 * Pairs a file name with its op-code list. ID and ToString both read through OpCodes, so if the
 * list is null both throw a NullReferenceException. ToString gives the ID's text, such as "Name
 * (1.2)".
 */
using System;

using IxtaVex.OpCodes;

namespace IxtaVex.Production
{
    [Serializable]
    public class AutosetupFileInfo
    {
        /// <summary>
        /// The filename only for this instance
        /// </summary>
        public String FileName { get; protected set; }
        public GenericOpCodeList OpCodes { get; protected set; }

        public SetupFileID ID
        {
            get { return OpCodes.ID; }
        }

        public AutosetupFileInfo(String fileName, GenericOpCodeList opCodes)
        {
            FileName = fileName;
            OpCodes = opCodes;
        }

        public override string ToString()
        {
            return OpCodes.ID.ToString();
        }
    }
}
