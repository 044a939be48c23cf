/*
 * Animates a dragon obstacle made of numbered bones. Start caches Bone01, Bone02 and so on, found
 * under the first child of ModelHolder, together with each bone's starting pose. Every frame,
 * Update lifts each bone by a sine-driven amount, pins it to the stripe's x inside the current
 * terrain part, and re-parents the dragon to that part. Dragons of the across types skip the lane
 * pinning. Once the player is within acrossStartMovingFarness, the ConstantMotion component is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragonController : MonoBehaviour {

	/// <summary>
	/// Holds one bone's transform and the pose captured at Start, which the per-frame offsets are
	/// measured from.
	/// </summary>
	public class BoneJoint
	{
		public Transform Bone { get; set; }

		public Vector3 StartingPosition { get; set; }

		public Quaternion StartingRotation { get; set; }

		public float Randomize { set; get; }
	}

	private List<BoneJoint> bones;

	private BoneJoint mouth;

	public int bonesCount;

	public float acrossStartX;
	public float acrossStartMovingFarness;
	
	[HideInInspector]
	public int stripe;

	public float amplitude;
	public float frequency;
	public float conciseness;

	/// <summary>
	/// This offset is passed along with a bone whenever TerrainController is asked for the current
	/// terrain part.
	/// </summary>
	private static readonly Vector3 BoneDelta = new Vector3(0, -5, 0);

	/// <summary>
	/// True for DragonRight and DragonLeft obstacles. These stay in the terrain part they are
	/// parented to and are never snapped to a stripe.
	/// </summary>
	public bool IsAcross
	{
		get
		{
			return GetComponent<Obstacle>().Type == Obstacle.ObstacleType.DragonRight ||
				GetComponent<Obstacle>().Type == Obstacle.ObstacleType.DragonLeft;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		bones = new List<BoneJoint>();
		var model = transform.Find("ModelHolder").GetChild(0);
		if (bonesCount != 0)
		{
			var rootBone = model.Find(string.Format("Bone{0:00}", 1));
			if (rootBone == null)
			{
				Debug.Log("Bone01 not found!");
				Debug.Break();
			}
			// mouth wraps Bone01, which is the same transform as bones[0]. Update restores it to
			// its start position after the wave loop, so Bone01 ends each frame without the wave
			// lift.
			mouth = new BoneJoint {Bone = rootBone, StartingPosition = rootBone.localPosition, Randomize = Random.value};
			for (var x = 0; x != bonesCount; x++)
			{
				// Names are zero-padded to two digits: x = 0 finds Bone01 and x = 9 finds Bone10.
				var bone = model.Find(string.Format("Bone{0:00}", x + 1));
				if (bone == null)
				{
					Debug.Log(string.Format("Bone{0:00}", x+1) + " not found");
					Debug.Break();
				}
				bones.Add(new BoneJoint
				{
					Bone = bone,
					StartingPosition = bone.localPosition,
					StartingRotation = bone.rotation,
					Randomize = Random.value
				});
			}
		}
	}

	/// <summary>
	/// Returns |sin((time + phaseShift) * freq)|, which always lies in 0..1 and repeats every
	/// π/freq seconds. For example, freq 2 gives one hump about every 1.57 s.
	/// </summary>
	private float Coefficient(float phaseShift, float freq)
	{
		return Mathf.Pow(
			Mathf.Abs(
				Mathf.Sin((Time.time + phaseShift) * freq)),
				1);
	}

	private Vector3 GetLocalPositionInTerrainPart(BoneJoint bone)
	{
		var terrainPart = IsAcross ? transform.parent.GetComponent<TerrainPart>() : TerrainController.GetCurrentTerrainPart(bone.Bone, BoneDelta);
		return terrainPart != null ? terrainPart.transform.InverseTransformPoint(bone.Bone.position) : Vector3.zero;
	}

	/// <summary>
	/// Moves a bone so that its x in the terrain part's local space equals x, keeping its local y
	/// and z. For the first bone it also re-parents the whole dragon to that part, zeroes its local
	/// rotation and sets its local x to stripe × stripeWidth.
	/// </summary>
	private void SetXLocallyInTerrainPart(BoneJoint bone, float x, int headIndex)
	{
		if (IsAcross)
		{
			return;
		}
		var terrainPart = TerrainController.GetCurrentTerrainPart(bone.Bone, BoneDelta);

		if (bone == bones[0])
		{
			transform.parent = terrainPart.transform;
			transform.localRotation = Quaternion.identity;
			transform.localPosition = new Vector3(stripe * PersonController.Instance.stripeWidth, transform.localPosition.y, transform.localPosition.z);
		}

		if (terrainPart == null)
		{
			return;
		}

		var terrainPartTransform = terrainPart.transform;
		var localPosition = terrainPartTransform.InverseTransformPoint(bone.Bone.position);
		localPosition = new Vector3(x, localPosition.y, localPosition.z);
		bone.Bone.position = terrainPartTransform.TransformPoint(localPosition);
	}

	// Update is called once per frame
	void Update () {
		if (bonesCount != 0)
		{
			Debug.Log("esto corre?");
			var terrainPart = IsAcross ?
				transform.parent.GetComponent<TerrainPart>() :
				TerrainController.GetCurrentTerrainPart(bones[0].Bone, BoneDelta);
			var index = 0;
			for (; index != bones.Count; index++)
			{
				// Each bone's phase shift is index × -conciseness, so the lift travels down the
				// chain as a wave. With conciseness 0.2, bone 3 lags bone 0 by 0.6 s.
				var coefficient = Coefficient(index * -conciseness, frequency);
				if (terrainPart == null) continue;
				SetXLocallyInTerrainPart(bones[index], stripe * PersonController.Instance.stripeWidth, terrainPart.IndexNumber);
				// y is rebuilt from the stored start value rather than accumulated, so it stays
				// between StartingPosition.y and StartingPosition.y + amplitude.
				bones[index].Bone.localPosition = new Vector3(
					bones[index].Bone.localPosition.x,
					bones[index].StartingPosition.y + amplitude * coefficient,
					bones[index].Bone.localPosition.z);
			}

			mouth.Bone.localPosition = mouth.StartingPosition;
			
		}

		// This distance check runs every frame, even when bonesCount is 0.
		if (Vector3.Distance(transform.position, PersonController.Instance.transform.position) <=
		    acrossStartMovingFarness)
		{
			GetComponent<ConstantMotion>().enabled = true;
		}
	}
}
