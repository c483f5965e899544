// Stand-in for the workstation host: controller of one image in a viewer; it holds the object
// the viewer draws (a NovelInstance for the scout images).
namespace NovelImageControllerNS
{
    public class NovelImageController
    {
        private object m_drawingObject;

        public object GetDrawingObject()
        {
            return m_drawingObject;
        }

        public void SetDrawingObject(object drawingObject)
        {
            m_drawingObject = drawingObject;
        }
    }
}
