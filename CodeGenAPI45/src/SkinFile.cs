using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes App_Themes\Theme1\SkinFile.skin in the constructor, for one GridViewStyle. It holds
    /// the SkinID values the generated pages use: "GridView" + style with the suffixes "", "Fixed",
    /// "FixedNoPaging" and "NoPagingNoSorting", and TextBoxInline and DropDownInline for the inline
    /// and search rows.
    /// </summary>
    public class SkinFile
    {
        private string _fullFileNamePath;
        private GridViewStyle _gridViewStyle;

        /// <summary>
        /// The colours of the style, in this order: header back and fore, row back and fore,
        /// alternating row back and fore, pager back and fore. The footer takes the header's.
        /// </summary>
        private string[] _colors;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. The skins are the same for
        /// every version and application type.
        /// </summary>
        public SkinFile(string fullFileNamePath, ApplicationVersion appVersion, ApplicationType appType, GridViewStyle gridViewStyle)
        {
            _fullFileNamePath = fullFileNamePath;
            _gridViewStyle = gridViewStyle;

            SetColors();
            Generate();
        }

        /// <summary>
        /// The row colours are the ones Detail uses for its record table, so both pages agree.
        /// </summary>
        private void SetColors()
        {
            switch (_gridViewStyle)
            {
                case GridViewStyle.Colorful: _colors = new string[] { "#990000", "White", "#FFFBD6", "#333333", "White", "#333333", "#FFCC66", "#333333" }; break;
                case GridViewStyle.Classic: _colors = new string[] { "#507CD1", "White", "#EFF3FB", "#333333", "White", "#333333", "#2461BF", "White" }; break;
                case GridViewStyle.Simple: _colors = new string[] { "#1C5E55", "White", "#E3EAEB", "#333333", "White", "#333333", "#666666", "White" }; break;
                case GridViewStyle.Professional: _colors = new string[] { "#5D7B9D", "White", "#F7F6F3", "#333333", "White", "#284775", "#284775", "White" }; break;
                case GridViewStyle.Autumn: _colors = new string[] { "#990000", "#FFFFCC", "White", "#330099", "White", "#330099", "#FFFFCC", "#330099" }; break;
                case GridViewStyle.Oceanica: _colors = new string[] { "#006699", "White", "White", "#003399", "White", "#003399", "White", "#000066" }; break;
                case GridViewStyle.BrownSugar: _colors = new string[] { "#A55129", "White", "#FFF7E7", "#8C4510", "#FFF7E7", "#8C4510", "#F7DFB5", "#8C4510" }; break;
                case GridViewStyle.SandAndSky: _colors = new string[] { "Tan", "Black", "LightGoldenrodYellow", "Black", "PaleGoldenrod", "Black", "PaleGoldenrod", "DarkSlateBlue" }; break;
                case GridViewStyle.RainyDay: _colors = new string[] { "#000084", "White", "#EEEEEE", "Black", "#DCDCDC", "Black", "#999999", "Black" }; break;
                case GridViewStyle.SnowPine: _colors = new string[] { "#003366", "White", "White", "#000066", "White", "#000066", "#003366", "White" }; break;
                case GridViewStyle.LilacsInMist: _colors = new string[] { "#4A3C8C", "#E7E7FF", "#DEDFDE", "Black", "#DEDFDE", "Black", "#C6C3C6", "Black" }; break;
                case GridViewStyle.BlackAndBlue: _colors = new string[] { "Black", "White", "White", "Black", "#CCCCCC", "Black", "#999999", "Black" }; break;
                case GridViewStyle.CloverField: _colors = new string[] { "#336666", "White", "White", "#333333", "White", "#333333", "#336666", "White" }; break;
                case GridViewStyle.AppleOrchard: _colors = new string[] { "#C00000", "White", "White", "Black", "White", "Black", "#FFCC66", "Black" }; break;
                case GridViewStyle.Mocha: _colors = new string[] { "#6B696B", "White", "#F7F7DE", "Black", "White", "Black", "#CCCC99", "Black" }; break;
                default: _colors = new string[] { "#4A3C8C", "#F7F7F7", "#E7E7FF", "#4A3C8C", "#F7F7F7", "#4A3C8C", "#E7E7FF", "#4A3C8C" }; break;
            }
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<%-- GridView style " + _gridViewStyle.ToString() + " --%>");
            AppendGridViewSkin(sb, "", true, true, false);
            AppendGridViewSkin(sb, "Fixed", true, true, true);
            AppendGridViewSkin(sb, "FixedNoPaging", false, true, true);
            AppendGridViewSkin(sb, "NoPagingNoSorting", false, false, false);
            sb.AppendLine("<asp:TextBox SkinID=\"TextBoxInline\" runat=\"server\" Width=\"90px\" />");
            sb.AppendLine("<asp:DropDownList SkinID=\"DropDownInline\" runat=\"server\" Width=\"95px\" />");

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// The fixed skins add the gridviewFixed class (fixed table layout) for the grids that
        /// line up with the separate header table of the inline and search pages.
        /// </summary>
        private void AppendGridViewSkin(StringBuilder sb, string skinIdSuffix, bool isPaging, bool isSorting, bool isFixed)
        {
            string cssClass = isFixed ? "gridviewGridLines gridviewFixed" : "gridviewGridLines";

            sb.AppendLine("<asp:GridView SkinID=\"GridView" + _gridViewStyle.ToString() + skinIdSuffix + "\" runat=\"server\" AutoGenerateColumns=\"False\" AllowPaging=\"" + isPaging + "\" AllowSorting=\"" + isSorting + "\" PageSize=\"10\"");
            sb.AppendLine("    CellPadding=\"4\" GridLines=\"Both\" ForeColor=\"Black\" CssClass=\"" + cssClass + "\">");
            sb.AppendLine("    <HeaderStyle BackColor=\"" + _colors[0] + "\" ForeColor=\"" + _colors[1] + "\" Font-Bold=\"True\" />");
            sb.AppendLine("    <RowStyle BackColor=\"" + _colors[2] + "\" ForeColor=\"" + _colors[3] + "\" />");
            sb.AppendLine("    <AlternatingRowStyle BackColor=\"" + _colors[4] + "\" ForeColor=\"" + _colors[5] + "\" />");
            sb.AppendLine("    <FooterStyle BackColor=\"" + _colors[0] + "\" ForeColor=\"" + _colors[1] + "\" Font-Bold=\"True\" />");
            sb.AppendLine("    <PagerStyle BackColor=\"" + _colors[6] + "\" ForeColor=\"" + _colors[7] + "\" HorizontalAlign=\"Center\" CssClass=\"gridviewPagerStyle\" />");
            sb.AppendLine("</asp:GridView>");
            sb.AppendLine("");
        }
    }
}
