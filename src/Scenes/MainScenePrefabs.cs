/*
 * MainScene's prefab templates (under the inactive "Prefabs" holder): the characters, the obstacles,
 * rings and power-ups, the roadside buildings of each environment and the effects, as blank boxes.
 * The road has three stripes StripeWidth apart; the runner flies RunHeight above it (its trigger box
 * spans about 2.75 to 4.25 there, 0.75 to 2.25 while sliding). Each obstacle's trigger boxes let its
 * AvoidWay pass: they fill the blocked stripes (Aside), the air up to 3.5 (Up: jump over) or from 3
 * up (Down: slide under).
 */
using System.Collections.Generic;
using UnityEngine;
using static SceneList;
using Env = BuildingsController.Environment.EnvironmentType;
using Type = Obstacle.ObstacleType;
using Width = Obstacle.ObstacleWidth;
using Avoid = Obstacle.ObstacleAvoidWay;

public static class MainScenePrefabs
{
	public const float StripeWidth = 3f, RunHeight = 3f;
	static readonly Env[] All = { Env.Town, Env.RiseField, Env.Mountains };

	// A box of the given size whose bottom sits at y, optionally a trigger.
	public static GameObject Box(string name, Transform parent, float x, float y, Vector3 size, bool trigger = false)
	{
		var go = Model(name, parent, size);
		go.transform.localPosition = new Vector3(x, y + size.y / 2, 0);
		if (trigger)
			go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	// A runnable character: spin ball, body, joints and accessories for Character and PersonController.
	public static GameObject Character(string name, Transform parent)
	{
		var c = Add<Character>(name, parent);
		var t = c.transform;
		c.spinBall = Box("SpinBall", t, 0, 0, Vector3.one * 2);
		c.spinBall.GetComponent<Renderer>().enabled = false;
		c.headJNT = Obj("Head_JNT", t).transform;
		c.armsJNT = new[] { Obj("L_Arm_JNT", t).transform, Obj("R_Arm_JNT", t).transform };
		c.legsJNT = new[] { Obj("L_Leg_JNT", t).transform, Obj("R_Leg_JNT", t).transform };
		GameObject Accessory(string part)
		{
			var go = Obj(part, t);
			Box(part + "Mesh", go.transform, 0, 2, Vector3.one * 0.5f);
			go.SetActive(false);
			return go;
		}
		c.ObeyHat = Accessory("ObeyHat");
		c.PixGlasses = Accessory("PixelGlasses");
		c.GangstaBling = Accessory("GangstaBling");
		c.GangstaPendent = Accessory("GangstaPendent");
		c.bodySanic = new[] { Box("Body", t, 0, 0, new Vector3(1.5f, 2, 1)), c.ObeyHat, c.PixGlasses, c.GangstaBling };
		return c.gameObject;
	}

	public static GameObject Rooster(Transform parent)
	{
		var c = Add<Character>("Rooster", parent);
		Box("RoosterBody", c.transform, 0, 0, new Vector3(1, 1.5f, 1.5f));
		c.bodySanic = new GameObject[0];
		return c.gameObject;
	}

	static Obstacle Template(Transform parent, string name, Type type, Width width, Avoid avoid, float lenght, float frequency, params Env[] environments)
	{
		var o = Add<Obstacle>(name, parent);
		o.Type = type;
		o.Width = width;
		o.AvoidWay = avoid;
		o.lenght = lenght;
		o.Frequency = frequency;
		o.environmentTypes = new List<Env>(environments);
		return o;
	}

	// The obstacle's ModelHolder, or a new part under it.
	static Transform Holder(Obstacle o, string part = "")
	{
		var t = o.transform.Find("ModelHolder") ?? Obj("ModelHolder", o.transform).transform;
		return part == "" ? t : Obj(part, t).transform;
	}

	// HidrancesProperties.obstacles: 0-8 carry the parts its Start retextures. The arcs (free
	// stripe left, middle, right) belong to the tutorial only; the others are planned per environment.
	public static List<Obstacle> Hindrances(Transform parent)
	{
		float w = StripeWidth, road = 3 * w + 0.5f;
		Vector3 Stripe(float stripes, float height) { return new Vector3(stripes * w - 0.5f, height, 1); }

		var rocks = Template(parent, "Obstacle", Type.Obstacle, Width.OneStripe, Avoid.Up, 4, 3, All);
		var bottom = Holder(rocks, "obstacleBottom");
		Box("RocaSanic1", bottom, 0, 0, Stripe(1, 3.5f), true);
		Box("pasted__Roca4", bottom, -0.5f, 0, Vector3.one);
		Box("pasted__Roca5", bottom, 0.5f, 0, Vector3.one);

		var arcLeft = Template(parent, "ArcLeft", Type.ArcLeft, Width.AllStripes, Avoid.Aside, 4, 1);
		Box("obstacleIZQ", Holder(arcLeft), w / 2, 0, Stripe(2, 8), true);

		var bridge = Template(parent, "Bridge", Type.Bridge, Width.AllStripes, Avoid.Down, 8, 2, All);
		var wall = Holder(bridge, "obstacleWall");
		Box("RocaSanic1", wall, 0, RunHeight, new Vector3(road, 5, 1), true);
		Box("RocaSanic2", wall, 0, RunHeight + 5, new Vector3(road, 1, 2));

		var arcMiddle = Template(parent, "ArcMiddle", Type.ArcMiddle, Width.AllStripes, Avoid.Aside, 4, 1);
		Box("ArcLeftSide", Holder(arcMiddle), -w, 0, Stripe(1, 8), true);
		Box("ArcRightSide", Holder(arcMiddle), w, 0, Stripe(1, 8), true);

		var arcRight = Template(parent, "ArcRight", Type.ArcRight, Width.AllStripes, Avoid.Aside, 4, 1);
		Box("obstacleDER", Holder(arcRight), -w / 2, 0, Stripe(2, 8), true);

		var lanterns = Template(parent, "ArcLanterns", Type.ArcLanterns, Width.AllStripes, Avoid.Up, 8, 2, Env.Town);
		Box("Lanterns", Holder(lanterns), 0, 0, new Vector3(road, 3.5f, 1), true);

		var enemy = Template(parent, "Enemie", Type.Enemie, Width.OneStripe, Avoid.Aside, 4, 2, All);
		Box("obstacleIZQ", Holder(enemy), 0, 0, new Vector3(1.5f, 2, 1.5f));
		Box("EnemyBody", enemy.transform, 0, 0, Stripe(1, 5), true);

		var fire = Template(parent, "DragonsFire", Type.DragonsFire, Width.AllStripes, Avoid.Up, 8, 1, Env.RiseField, Env.Mountains);
		fire.gameObject.AddComponent<DragonsFireController>();
		Box("obstacleCENTER", Holder(fire), 0, 0, new Vector3(road, 3.5f, 1), true);
		Box("BurntPlane", Holder(fire), 0, 0, new Vector3(road, 0.05f, 4));

		// The bones fly 8 above the road; their downward rays (from 5 below them) start inside the
		// head's trigger or miss it, so they reach the road.
		var dragon = Template(parent, "Dragon", Type.Dragon, Width.OneStripe, Avoid.Aside, 4, 1, Env.RiseField, Env.Mountains);
		var controller = dragon.gameObject.AddComponent<DragonController>();
		controller.bonesCount = 4;
		controller.acrossStartMovingFarness = 60;
		controller.amplitude = 1;
		controller.frequency = 2;
		controller.conciseness = 0.2f;
		var motion = dragon.gameObject.AddComponent<ConstantMotion>();
		motion.position = new Vector3(0, 0, -10);
		motion.enabled = false;
		var body = Holder(dragon, "DragonBody");
		for (int i = 0; i != controller.bonesCount; i++)
			Box(string.Format("Bone{0:00}", i + 1), body, 0, 8, Vector3.one).transform.localPosition = new Vector3(0, 8, 2.5f * i);
		foreach (var name in new[] { "RocaObstaculo", "RocaObstaculo2", "RocaObstaculo3", "RocaObstaculo4" })
			Box(name, Holder(dragon), 0, 9, Vector3.one * 0.5f);
		Box("DragonHead", dragon.transform, 0, 0.5f, new Vector3(2.5f, 5.5f, 2), true);

		return new List<Obstacle> { rocks, arcLeft, bridge, arcMiddle, arcRight, lanterns, enemy, fire, dragon };
	}

	// ItemsProperties.obstacles: the ring (Alcohol), the four power-ups and the wormhole's end, at
	// the runner's height. A pick-up's trigger is a direct child of its root.
	public static List<Obstacle> Items(Transform parent)
	{
		Obstacle Item(string name, Type type, Vector3 size, bool trigger = true)
		{
			var o = Template(parent, name, type, Width.OneStripe, Avoid.None, 0, 1);
			o.Position = Obstacle.ObstaclePosition.CharacterLevel;
			Box(name + "Model", o.transform, 0, -size.y / 2, size, trigger);
			return o;
		}
		var ring = Item("Ring", Type.Alcohol, Vector3.one * 1.5f);
		ring.transform.Find("RingModel").gameObject.AddComponent<LookAtCamera>();
		var pick = new Vector3(2.5f, 5, 2.5f);
		return new List<Obstacle>
		{
			ring, Item("Claw", Type.Claw, pick), Item("Portal", Type.Portal, pick), Item("WineBooster", Type.WineBooster, pick),
			Item("GoldenStaff", Type.GoldenStaff, pick), Item("PortalEnd", Type.PortalEnd, pick, false)
		};
	}

	// EnvironmentProperties.environments: Town, RiseField and Mountains, each long enough for the
	// tutorial's 330 parts ahead of its planned obstacles; Mountains has the nine pieces its
	// sequence takes. The parts Awake retextures are named after its paths.
	public static List<BuildingsController.Environment> Environments(Transform parent)
	{
		Building Piece(string name, Building.BuildingType type, params string[] parts)
		{
			var b = Add<Building>(name, parent);
			b.buildingType = type;
			b.length = 8;
			foreach (var part in parts)
			{
				var slash = part.LastIndexOf('/');
				var at = slash < 0 ? b.transform : b.transform.Find(part.Substring(0, slash)) ?? Obj(part.Substring(0, slash), b.transform).transform;
				Box(part.Substring(slash + 1), at, 0, 0, new Vector3(6, 8, 6));
			}
			return b;
		}
		BuildingsController.Environment Setting(Env type, int lenght, params Building[] buildings)
		{
			return new BuildingsController.Environment { Type = type, lenght = lenght, period = 6, xDistance = 12, buildings = new List<Building>(buildings) };
		}
		var mountains = new List<Building>();
		for (int i = 0; i != 9; i++)
			mountains.Add(Piece("Mountain" + i, Building.BuildingType.Mountain, "ModelHolder/" + (i == 0 ? "mountains30" : i == 1 ? "mountains3" : i == 2 ? "mountains4" : "mountain")));
		var common = Building.BuildingType.Common;
		var risefield = Building.BuildingType.Risefield;
		return new List<BuildingsController.Environment>
		{
			Setting(Env.Town, 100, Piece("House", common, "Rock", "Rock2", "Rock3"), Piece("Shop", common, "ModelHolder/Roca"),
				Piece("Totems", common, "ModelHolder/Roca", "ModelHolder/Totems1", "ModelHolder/Totems2")),
			Setting(Env.RiseField, 100, Piece("Barn", risefield, "ModelHolder/Barn"), Piece("Silo", risefield, "ModelHolder/Silo")),
			Setting(Env.Mountains, 100, mountains.ToArray())
		};
	}

	public static SpecialEffect Effect(string name, Transform parent, SpecialEffect.EffectType type, bool withRenderer = false)
	{
		var effect = Add<SpecialEffect>(name, parent);
		effect.type = type;
		effect.particles = new List<ParticleSystem> { effect.gameObject.AddComponent<ParticleSystem>() };
		effect.nonParticles = new List<Renderer>();
		if (withRenderer)
			effect.nonParticles.Add(Box(name + "Mesh", effect.transform, 0, 0, Vector3.one * 3).GetComponent<Renderer>());
		return effect;
	}
}
