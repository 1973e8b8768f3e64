/*
 * Value struct of eleven int fields named for component identity, sampling factors, table indices
 * and block and MCU extents; it has no logic, and copies are independent.
 */
using System;
using BranoMex.Elements.System;
namespace Internal
{
  internal struct ComponentInfo
  {
    internal int Id;

    internal int Index;

    internal int HorizontalSampling;

    internal int VerticalSampling;

    internal int QuantTableIndex;

    internal int DcTableIndex;

    internal int AcTableIndex;

    internal int WidthInBlocks;

    internal int HeightInBlocks;

    internal int McuWidth;

    internal int McuHeight;
  } // end of class ComponentInfo
} // end of namespace Internal
