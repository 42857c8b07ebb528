/*
 * Base type whose only shared member is a setup-file identifier.
 */
using System;
using IxtaVex.Production;

namespace IxtaVex.OpCodes
{
    [Serializable]
    public abstract class GenericOpCodeList
    {
        public SetupFileID ID { get; protected set; }
    }
}
