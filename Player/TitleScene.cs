using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        public const string First = "TitleScene";

        public static void Register()
        {
            Engine.RegisterScene("TitleScene", Title);
            Engine.RegisterScene("MapScene", Map);
            Engine.RegisterScene("GameScene", Game);
        }

        // The boot scene: the kept managers, the camera and the title's canvas. What the scripts
        // look up by name and the scene does not list here is made on first lookup.
        private static void Title()
        {
            Engine.Root("GameManager").AddComponent<GameManager>();
            Engine.Root("SoundManager").AddComponent<SoundManager>();
            Camera();
            GameObject canvas = Engine.Root("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.transform.Find("OpAnimation").GetComponent<OpAnimationController>();
            canvas.transform.Find("runAnimation").Find("ufo").GetComponent<RunAnimationUfoController>();
            canvas.transform.Find("Loading").GetComponent<SimpleAnimation>();
            canvas.transform.Find("Transition").GetComponent<TransitionBlackController>();
            Engine.Root("TitleController").AddComponent<TitleController>();
        }

        private static void Camera()
        {
            GameObject camera = Engine.Root("Main Camera");
            camera.AddComponent<UnityEngine.Camera>();
            camera.AddComponent<CameraAspectComponents>();
            camera.AddComponent<CameraAspectComponents2>();
        }
    }
}
