/*
 * Renders a text label onto a copy of the BlankButton resource and returns it as a new image that
 * the caller owns. If the measured text plus a 10-pixel margin is wider than the resource, a wider
 * bitmap is built instead: the resource is stretched across it, both ends are cleared, and the
 * resource's original 20-pixel end caps are redrawn unstretched. Either way, the text is then
 * drawn centred with an embossed effect.
 */
using System.Drawing;
using iCurrency_Desktop.Properties;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;

namespace iCurrency_Desktop
{
    class ButtonMaker
    {
        public static Image makeButton(string text)
        {
            // Uses a 12.5-pixel font by default.
            return makeButton(text, 12.5f);
        }

        public static Image makeButton(string text, float fontSize)
        {
            Image baseImage = new Bitmap(global::iCurrency_Desktop.Properties.Resources.BlankButton);
            // Pixel units keep the text size independent of screen DPI; the font is disposed once
            // drawing is done.
            Font buttonFont=new Font("Arial",fontSize,FontStyle.Bold,GraphicsUnit.Pixel);
            
            //Is the text bigger than the original button?
            Size requiredSize = TextRenderer.MeasureText(text, buttonFont);
            // For example, text measuring 120 pixels needs 130, so a narrower resource is widened
            // to 130.
            if (requiredSize.Width + 10 > baseImage.Width)
            {
                //Build a new image, that is big enough to support the text
                Bitmap tmpImage = new Bitmap(requiredSize.Width + 10, baseImage.Height);
                using (Graphics g = Graphics.FromImage(tmpImage))
                {
                    //Stretch
                    g.DrawImage(baseImage, -30, 0, tmpImage.Width + 60, tmpImage.Height);

                    //Blank out the ends
                    transparentify(tmpImage, new Rectangle(0, 0, 10, tmpImage.Height));
                    // Clearing the outer columns first stops stretched pixels showing through any
                    // transparent parts of the caps drawn next.
                    transparentify(tmpImage, new Rectangle(tmpImage.Width - 10, 0, 10, tmpImage.Height));

                    //Replace the ends
                    g.DrawImage(baseImage, 0, 0, new Rectangle(0, 0, 20, baseImage.Height), GraphicsUnit.Pixel);
                    // Copies the resource's last 20 columns onto the new bitmap's last 20 columns.
                    g.DrawImage(baseImage, tmpImage.Width - 20, 0, new Rectangle(baseImage.Width - 20, 0, 20, baseImage.Height), GraphicsUnit.Pixel);


                    //Draw the text ontop
                    drawEmbossedText(text, g, tmpImage, buttonFont); 
                }

                //Composition over
                baseImage.Dispose();
                baseImage = tmpImage;
            }
            else
            {
                using (Graphics g = Graphics.FromImage(baseImage))
                { 
                    drawEmbossedText(text, g, baseImage, buttonFont); 
                }
            }
            buttonFont.Dispose();
            return baseImage;
        }

        private static void drawEmbossedText(string text, Graphics g, Image baseImage, Font buttonFont)
        {
            SizeF requiredSize = g.MeasureString(text, buttonFont);
            RectangleF textRect = new RectangleF(new PointF(
                (baseImage.Width - requiredSize.Width) / 2.0f,
                (baseImage.Height - requiredSize.Height) / 2.0f), requiredSize);
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            // A black copy drawn half a pixel high and a white copy half a pixel low give the
            // embossed look.
            textRect.Y -= 0.5f;
            g.DrawString(text, buttonFont, Brushes.Black, textRect);
            textRect.Y += 1.0f;
            g.DrawString(text, buttonFont, Brushes.White, textRect);
        }

        /// <summary>
        /// Every pixel of the rectangle must lie inside the bitmap, or SetPixel throws.
        /// </summary>
        private static void transparentify(Bitmap img, System.Drawing.Rectangle rect)
        {
            for (int x = 0; x < rect.Width; x++)
            {
                for (int y = 0; y < rect.Height; y++)
                {
                    img.SetPixel(rect.X + x, rect.Y + y, Color.Transparent);
                }
            }
        }
    }
}
