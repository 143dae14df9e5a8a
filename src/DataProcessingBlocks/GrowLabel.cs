using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    /// <summary>
    /// A label of fixed width that grows in height to fit its text, wrapping it at word breaks.
    /// </summary>
    public class GrowLabel : Label
    {
        #region Private Members
        private bool m_Growing;
        #endregion

        #region Constructor
        public GrowLabel()
        {
            this.AutoSize = false;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sets the height to that of the text wrapped at the label's width.
        /// </summary>
        private void ResizeLabel()
        {
            if (m_Growing)
            {
                return;
            }
            try
            {
                m_Growing = true;
                Size textSize = TextRenderer.MeasureText(this.Text, this.Font, new Size(this.Width, int.MaxValue), TextFormatFlags.WordBreak);
                this.Height = textSize.Height;
            }
            finally
            {
                m_Growing = false;
            }
        }
        #endregion

        #region Overrides
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ResizeLabel();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ResizeLabel();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ResizeLabel();
        }
        #endregion
    }
}
