/*
 * Builds the figure scene entirely in code, using SceneList helpers brought in by the static
 * using. It creates a camera, a light with a Cycle component, a background, and a SoundCustomizer
 * with five generated sound sources. It builds a figure from a tree of joint objects whose parts,
 * renderers and materials are handed to a ShuffleJointSize and a HeadLookAt. It also adds two
 * draggable eye rigs under a Canvas object and buttons that call the shuffle methods. Each object
 * is created before the field that refers to it is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneList;

public static class ClassicSanicScene
{
	public static void Build()
	{
		MainCamera(new Vector3(0, 3, -8));
		var light = Add<Light>("Light");
		light.transform.position = new Vector3(2, 7, -3);
		light.gameObject.AddComponent<Cycle>();
		var background = Model("Background", null, new Vector3(30, 30, 0.1f));
		background.transform.position = new Vector3(0, 5, 10);

		var sound = Add<SoundCustomizer>("SoundCustomizer");
		// Each sound is an AudioSource under the customizer with a generated clip of the given
		// length. playOnAwake is off, so nothing sounds until a script plays it.
		AudioSource Source(string name, float seconds)
		{
			var source = Add<AudioSource>(name, sound.transform);
			source.clip = Clip(name, seconds);
			source.playOnAwake = false;
			return source;
		}
		sound.music = Source("music", 120f);
		sound.music.loop = true;
		// The low-pass filter sits on the music object, so it shapes only the music.
		sound.filter = sound.music.gameObject.AddComponent<AudioLowPassFilter>();
		sound.creak = Source("creak", 0.5f);
		sound.twitch = Source("twitch", 0.5f);
		sound.cuckoo = Source("cuckoo", 1f);
		sound.shaker = Source("shaker", 0.5f);

		// The figure stands in front of the point its head checks first and faces the camera, so the head
		// looks around at random points.
		var headLook = Add<HeadLookAt>("Sanic");
		// The 180-degree turn about Y points the figure toward the camera, which stands at z -8.
		headLook.transform.position = new Vector3(0, 0, -1);
		headLook.transform.rotation = Quaternion.Euler(0, 180, 0);
		headLook.tolerance = 0.5f;
		var figure = headLook.transform;
		// An empty object placed at (x, y, 0) in its parent's space.
		Transform Joint(string name, Transform parent, float x, float y)
		{
			var joint = Obj(name, parent).transform;
			joint.localPosition = new Vector3(x, y, 0);
			return joint;
		}
		var spine = Joint("Spine_JNT", figure, 0, 1.2f);
		var body = Model("Body", spine, new Vector3(1, 1.5f, 0.8f));
		var head = Joint("Head_JNT", figure, 0, 3);
		var headMesh = Model("HeadMesh", head, new Vector3(1.5f, 1.5f, 1.5f));
		// The eyeball model is the eye joint's first child, which the GetChild(0) lookups below
		// rely on.
		Transform Eye(string side, float x)
		{
			var eye = Joint("Eye_" + side + "_JNT", head, x, 0.2f);
			Model("EyeBall_" + side, eye, new Vector3(0.3f, 0.3f, 0.1f));
			return eye;
		}
		var shuffle = Add<ShuffleJointSize>("ShuffleJointSize");
		shuffle.joints = new[] { spine, Joint("Shoulder_L_JNT", spine, -0.6f, 0.6f), Joint("Elbow_L_JNT", spine, -1.2f, 0.3f), Joint("Shoulder_R_JNT", spine, 0.6f, 0.6f), Joint("Elbow_R_JNT", spine, 1.2f, 0.3f) };
		// The target scale arrays have as many entries as the joint lists: 5 here and 4 for the
		// feet.
		shuffle.jointTargetScale = new float[5];
		shuffle.headJoint = head;
		shuffle.feetJoints = new[] { Joint("Leg_L_JNT", figure, -0.3f, 0.6f), Joint("Foot_L_JNT", figure, -0.3f, 0), Joint("Leg_R_JNT", figure, 0.3f, 0.6f), Joint("Foot_R_JNT", figure, 0.3f, 0) };
		shuffle.feetJointsTargetScale = new float[4];
		shuffle.eyeJoints = new[] { Eye("L", -0.3f), Eye("R", 0.3f) };
		shuffle.minScale = 0.5f;
		shuffle.maxScale = 2.5f;
		shuffle.sonicRenderer = headMesh.GetComponent<Renderer>();
		shuffle.sonicBodyRenderer = body.GetComponent<Renderer>();
		shuffle.sonicEyeRenderer = shuffle.eyeJoints[0].GetChild(0).GetComponent<Renderer>();
		shuffle.sonicEyeRenderer2 = shuffle.eyeJoints[1].GetChild(0).GetComponent<Renderer>();
		// sharedMaterial is the material asset itself, not a per-object copy.
		shuffle.bgMat = background.GetComponent<Renderer>().sharedMaterial;
		shuffle.sonicTargetColor = Color.white;
		shuffle.bgTargetColor = new Color(0.2f, 0.5f, 0.8f);
		shuffle.headLook = headLook;
		headLook.headJoint = head;
		shuffle.rings = Add<ParticleSystem>("Rings", figure);

		// The eye rig handles the player drags; the spheres the eyes follow move with them.
		var ui = Obj("Canvas").transform;
		// Each rig is placed under the Canvas object with a DragUI component, whose Start moves it
		// to a saved position if one exists. Its sphere's name swaps "_UI" for "Sphere", so
		// "EyeRiggingLeft_UI" gives "EyeRiggingLeftSphere".
		Transform EyeRig(string name, float x)
		{
			var rig = Obj(name, ui);
			rig.AddComponent<DragUI>();
			rig.transform.position = new Vector3(x, 3.2f, -4);
			return Model(name.Replace("_UI", "Sphere"), rig.transform, new Vector3(0.2f, 0.2f, 0.2f)).transform;
		}
		shuffle.eyeRigLeftSphere = EyeRig("EyeRiggingLeft_UI", -0.3f);
		shuffle.eyeRigRightSphere = EyeRig("EyeRiggingRight_UI", 0.3f);
		// The sphere's parent is the rig object that holds the DragUI.
		shuffle.EyeRiggingLeft_UI = shuffle.eyeRigLeftSphere.parent.gameObject;
		shuffle.EyeRiggingRight_UI = shuffle.eyeRigRightSphere.parent.gameObject;

		// These object names are what the host's tap command matches.
		void Btn(string name, UnityAction call) { Add<Button>(name, ui).onClick.AddListener(call); }
		Btn("Shuffle", shuffle.Shuffle);
		Btn("ShuffleHead", shuffle.ShuffleHead);
		Btn("ShuffleFeet", shuffle.ShuffleFeet);
		Btn("ShuffleColor", shuffle.ShuffleColor);
		Btn("ShuffleEyeColor", shuffle.ShuffleEyeColor);
		Btn("ShuffleBGColor", shuffle.ShuffleBGColor);
		Btn("ShuffleEyes", shuffle.ShuffleEyes);
		Btn("ResetSonic", shuffle.ResetSonic);
		Btn("goBack", shuffle.goBack);
	}
}
