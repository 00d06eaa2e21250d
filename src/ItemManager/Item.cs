/*
 * An item that crafting conversions turn other items into. Each Conversion adds itself to Conversions.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace ItemManager
{
    [PublicAPI]
    class Item
    {
        public readonly List<Conversion> Conversions = new();
    }

    [PublicAPI]
    enum ConversionPiece
    {
        Disabled,
        Custom
    }
}
