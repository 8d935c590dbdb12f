using PdfSharpCore.Fonts;

namespace InverterConfig.GenerateDeclaration
{
    /// <summary>
    /// The face names that ResolveTypeface returns must match the keys in GetFont exactly,
    /// including the '#' suffix.
    /// </summary>
    public class FontResolver : IFontResolver
    {
        public string DefaultFontName => "Roboto-Regular";

        public byte[] GetFont(string faceName)
        {
            // "Roboto-Regular#" has no case of its own here and falls to the default.
            return faceName switch
            {
                "Roboto-Medium#" => FontHelper.RobotoMedium,
                "Roboto-Medium#b" => FontHelper.RobotoMediumBold,
                _ => FontHelper.RobotoRegular,
            };
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            // The lookup ignores case, italic is never honoured, and bold always maps to the
            // Medium bold face.
            switch (familyName.ToLower())
            {
                case "roboto-medium":
                    if (isBold)
                    {
                        return new FontResolverInfo("Roboto-Medium#b");
                    }
                    return new FontResolverInfo("Roboto-Medium#");
                case "roboto-regular":
                default:
                    if (isBold)
                    {
                        return new FontResolverInfo("Roboto-Medium#b");
                    }
                    return new FontResolverInfo("Roboto-Regular#");
            }
        }
    }
}
