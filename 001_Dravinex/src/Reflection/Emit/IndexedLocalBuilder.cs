/*
 * Pairs a LocalBuilder with a separate index given by the caller. The local's type and its
 * generator-assigned LocalIndex are copied once at construction.
 */
using System.Reflection.Emit;

namespace Dravinex.Reflection.Emit
{
    public struct IndexedLocalBuilder
    {
        public LocalBuilder LocalBuilder
        {
            get;
        }

        public System.Type LocalType
        {
            get;
        }

        public int Index
        {
            get;
        }

        public int LocalIndex
        {
            get;
        }

        public IndexedLocalBuilder(LocalBuilder localBuilder, int index)
        {
            LocalBuilder = localBuilder;
            LocalType = localBuilder.LocalType;
            LocalIndex = localBuilder.LocalIndex;
            Index = index;
        }
    }
}
