/*
 * Overlays a parent control with one MyOpaqueLayer and switches it on and off. ShowOpaqueLayer
 * builds the layer on first use, then makes it visible and enabled. HideOpaqueLayer hides and
 * disables that same instance but neither removes nor disposes it.
 */
namespace NoPass
{
	internal class CloseWindow
	{
        /// <summary>
        /// Null until the first ShowOpaqueLayer call creates it, then reused for the life of this
        /// object.
        /// </summary>
        private MyOpaqueLayer.MyOpaqueLayer m_OpaqueLayer;

        /// <summary>  
        /// 显示遮罩层  
        /// </summary>  
        /// <param name="control">父控件</param>  
        /// <param name="alpha">透明度(0--255)</param>  
        /// <param name="isShowLoadingImage">是否显示过度界面</param>  
        public void ShowOpaqueLayer(System.Windows.Forms.Control control,int alpha,bool isShowLoadingImage)  
        {  
            try  
            {  
                // Only the first call uses control, alpha and isShowLoadingImage; later calls
                // re-show the existing layer on the control it was first added to.
                if (m_OpaqueLayer == null)  
                {  
                    m_OpaqueLayer = new MyOpaqueLayer.MyOpaqueLayer(alpha, isShowLoadingImage);  
                    control.Controls.Add(m_OpaqueLayer);  
                    m_OpaqueLayer.Dock = System.Windows.Forms.DockStyle.Fill;  
                    m_OpaqueLayer.BringToFront();  
                }  
                m_OpaqueLayer.Enabled = true;  
                m_OpaqueLayer.Visible = true;  
            }  
            catch  
            {  
                  
            }  
        }  
  
        /// <summary>  
        /// 隐藏遮罩层  
        /// </summary>  
        public void HideOpaqueLayer()  
        {  
            try  
            {  
                if (m_OpaqueLayer != null)  
                {  
                    m_OpaqueLayer.Visible = false;  
                    m_OpaqueLayer.Enabled = false;  
                }  
            }  
            catch (System.Exception) 
            { }  
        }  
	}
}
