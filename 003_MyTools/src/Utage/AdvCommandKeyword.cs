/*
 * String keywords, each equal to its own field name. They cover targets spanning all layers or all
 * objects of a kind, plus the four sides and the center. Because they are const, the values are
 * compiled into every caller.
 */
namespace Utage
{
    public static class AdvCommandKeyword
    {
        public const string All = "All";
        public const string AllBgLayers = "AllBgLayers";
        public const string AllCharacterLayers = "AllCharacterLayers";
        public const string AllSpriteLayers = "AllSpriteLayers";
        public const string AllBgObjects = "AllBgObjects";
        public const string AllCharacterObjects = "AllCharacterObjects";
        public const string AllSpriteObjects = "AllSpriteObjects";
        public const string Left = "Left";
        public const string Right = "Right";
        public const string Top = "Top";
        public const string Bottom = "Bottom";
        public const string Center = "Center";
    }
}
