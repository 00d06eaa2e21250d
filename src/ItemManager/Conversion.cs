/*
 * Describes one crafting conversion for an item. Constructing it adds the conversion to the output
 * item's Conversions list. Setting Custom stores a custom piece name and also switches Piece to
 * ConversionPiece.Custom, so both fields stay in step.
 */
using BepInEx.Configuration;
using ItemManager;
using JetBrains.Annotations;

// ReSharper disable BuiltInTypeReferenceStyle
// ReSharper disable UnusedMember.Global
namespace ItemManager
{
    [PublicAPI]
    class Conversion
    {
        public string Input;
        public ConversionPiece Piece;
        internal string customPiece = null!;
        internal ConversionConfig config = null!;
        public string Custom
        {
            get => customPiece;
            set
            {
                customPiece = value;
                Piece = ConversionPiece.Custom;
            }
        }

        public Conversion(Item outputItem)
        {
            outputItem.Conversions.Add(this);
        }

        /// <summary>
        /// Holds the config entries bound for a conversion's input, piece and custom piece, along
        /// with the active piece name.
        /// </summary>
        internal class ConversionConfig
        {
            public ConfigEntry<string> input = null!;
            public string activePiece = null!;
            public ConfigEntry<ConversionPiece> piece = null!;
            public ConfigEntry<string> customPiece = null!;
        }
    }
}
