/*
 * Builds a car in a fresh scene for each test, runs frames through Host and presses keys to check
 * two car scripts. The engine-sound test checks that J cycles through the sound children, wraps
 * round and saves each step, and that enabling the component again rereads the saved choice. The
 * mirror test checks the flipped projection, M and T switching the mirror, culling inverted only
 * while that camera renders, and M being ignored while the chat's message field has focus.
 */
using PhotonChatUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarScriptTests : EngineTest
{
    /// <summary>
    /// Returns the index in GameScenes.EngineSounds of the only active sound child, or -1 when none
    /// is active; a second active child fails the test at once.
    /// </summary>
    static int ActiveSound(Transform engineSounds)
    {
        int active = -1;
        for (int i = 0; i < GameScenes.EngineSounds.Length; i++)
            if (engineSounds.Find(GameScenes.EngineSounds[i]).gameObject.activeSelf)
            {
                Assert.Equal(-1, active);
                active = i;
            }
        return active;
    }

    [Fact]
    public void JStepsThroughTheSevenEngineSoundsAndTheChoiceIsRestoredOnEnable()
    {
        // Seeded before the scene loads, so the first frame must pick sound 5 from the saved
        // choice.
        PlayerPrefs.SetInt("EngineSoundsPref", 5);
        CarEngineSoundsConfig config = null;
        Transform engineSounds = null;
        LoadScene(() =>
        {
            GameObject car = Make("Car");
            car.AddComponent<PhotonView>();
            config = car.AddComponent<CarEngineSoundsConfig>();
            engineSounds = Make("Engine Sounds", car.transform).transform;
            config.engineSoundsTransform = engineSounds;
            foreach (string s in GameScenes.EngineSounds)
                Make(s, engineSounds);
        });
        Host.RunFrame(0.02f);
        Assert.Equal(5, ActiveSound(engineSounds));

        Key(KeyCode.J);
        Assert.Equal(6, ActiveSound(engineSounds));
        Key(KeyCode.J);
        // Pressing J at the last index, 6, wraps to 0, and the saved choice follows.
        Assert.Equal(0, ActiveSound(engineSounds));
        Assert.Equal(0, PlayerPrefs.GetInt("EngineSoundsPref", -1));

        PlayerPrefs.SetInt("EngineSoundsPref", 3);
        config.enabled = false;
        config.enabled = true;
        Assert.Equal(3, ActiveSound(engineSounds));
    }

    /// <summary>
    /// Sits on a camera's object and records whether GL.invertCulling was set when that camera's
    /// pre-cull step ran.
    /// </summary>
    class RenderProbe : MonoBehaviour
    {
        public bool invertedAtPreCull;
        void OnPreCull() { invertedAtPreCull = GL.invertCulling; }
    }

    [Fact]
    public void RearViewMirrorIsMirroredToggledByMAndTAndDeafWhileChatHasFocus()
    {
        Camera mirror = null;
        InputField message = null;
        RenderProbe duringMirror = null, otherCamera = null;
        LoadScene(() =>
        {
            Transform chat = Make("Chat").AddComponent<ChatUI>().transform;
            message = Make("Message", Make("Chatbox", chat).transform).AddComponent<InputField>();
            Transform mainWindow = Make("Main Window", chat).transform;
            Make("Login", Make("Input", Make("Login Window", mainWindow).transform).transform).AddComponent<InputField>();
            Make("Channel Name", Make("New Channel Popup", mainWindow).transform).AddComponent<InputField>();

            GameObject car = Make("Car");
            car.AddComponent<PhotonView>();
            GameObject rear = Make("Rear View Camera", car.transform);
            mirror = rear.AddComponent<Camera>();
            rear.AddComponent<RearViewMirrorCam>();
            duringMirror = rear.AddComponent<RenderProbe>();
            GameObject main = Make("Main Camera");
            main.AddComponent<Camera>();
            otherCamera = main.AddComponent<RenderProbe>();
        });
        Matrix4x4 before = mirror.projectionMatrix;
        Host.RunFrame(0.02f);
        // The mirror negates the x column of the projection (m00) and keeps y (m11), so the image
        // is reversed left to right only.
        Assert.Equal(-before.m00, mirror.projectionMatrix.m00);
        Assert.Equal(before.m11, mirror.projectionMatrix.m11);
        Assert.False(mirror.enabled);

        Key(KeyCode.M);
        Assert.True(mirror.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("renderMirrorPref"));
        Assert.True(duringMirror.invertedAtPreCull);
        Assert.False(otherCamera.invertedAtPreCull);
        // Inversion is on for the mirror's render only, and is off again for the other camera and
        // after the frame.
        Assert.False(GL.invertCulling);

        MCM_GameManager.mapCamViewActive = true;
        Key(KeyCode.T);
        Assert.False(mirror.enabled);
        MCM_GameManager.mapCamViewActive = false;
        Key(KeyCode.T);
        Assert.True(mirror.enabled);

        Host.Focus(message);
        Key(KeyCode.M);
        Assert.True(mirror.enabled);
        Host.Focus(null);
        Key(KeyCode.M);
        Assert.False(mirror.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("renderMirrorPref"));
    }
}
