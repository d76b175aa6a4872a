// Stand-in for the maker's NLib: UIScene, the UI root of a scene, under the UI canvas below the windows.
namespace NLib
{
    public class UIScene : UIPanel
    {
        /// <summary>Goes behind its siblings under the canvas, so the windows stay above it.</summary>
        public override void initialize()
        {
            base.initialize();
            transform.SetAsFirstSibling();
        }
    }
}
