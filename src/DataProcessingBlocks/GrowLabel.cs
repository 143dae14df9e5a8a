using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    /// <summary>
    /// A label that keeps its width and grows in height to show all of its text.
    /// </summary>
    public class GrowLabel : Label
    {
        #region Private Members
        private bool m_Growing;
        #endregion

        #region Constructor
        public GrowLabel()
        {
            AutoSize = false;
        }
        #endregion

        #region Overrides
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Grow();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Grow();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Grow();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sets the height to that of the text wrapped at the label's width.
        /// </summary>
        private void Grow()
        {
            if (m_Growing || Width <= 0)
            {
                return;
            }
            m_Growing = true;
            try
            {
                Size textSize = TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak);
                Height = Math.Max(textSize.Height, Font.Height);
            }
            finally
            {
                m_Growing = false;
            }
        }
        #endregion
    }
}
