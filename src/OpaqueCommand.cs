/*
 * Shows a semi-transparent MyOpaqueLayer docked over a given control and later hides it, keeping
 * at most one layer alive between calls.
 */
using System;
using MyOpaqueLayer;
using System.Windows.Forms;

namespace NoPass
{
    class OpaqueCommand
    {
        private MyOpaqueLayer.MyOpaqueLayer m_OpaqueLayer;

        public void ShowOpaqueLayer(Control control, int alpha, bool isShowLoadingImage)
        {
            // Any exception while building or attaching the layer is swallowed, so the caller is
            // not told of a failed show.
            try
            {
                // Every call creates and adds a new layer; any earlier layer is removed and disposed,
                // so only the latest one is kept for HideOpaqueLayer to hide.
                if (this.m_OpaqueLayer != null)
                {
                    if (this.m_OpaqueLayer.Parent != null)
                    {
                        this.m_OpaqueLayer.Parent.Controls.Remove(this.m_OpaqueLayer);
                    }
                    this.m_OpaqueLayer.Dispose();
                }
                this.m_OpaqueLayer = new MyOpaqueLayer.MyOpaqueLayer(alpha, isShowLoadingImage);
                control.Controls.Add(this.m_OpaqueLayer);
                this.m_OpaqueLayer.Dock = DockStyle.Fill;
                this.m_OpaqueLayer.BringToFront();

                this.m_OpaqueLayer.Enabled = true;
                this.m_OpaqueLayer.Visible = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only hides and disables the layer; it stays in its parent's Controls until the next
        /// ShowOpaqueLayer removes and disposes it. Before any show, this does nothing.
        /// </summary>
        public void HideOpaqueLayer()
        {
            try
            {
                if (this.m_OpaqueLayer != null)
                {
                    this.m_OpaqueLayer.Visible = false;
                    this.m_OpaqueLayer.Enabled = false;
                }
            }
            catch (System.Exception)
            {

            }
        }
    }
}
