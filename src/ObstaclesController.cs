/*
 * Plans where obstacles, alcohol bottles and powerups go along a road of indexed terrain parts,
 * then spawns them from an object pool as each part is built. Awake sorts the prefabs from
 * HidrancesProperties and ItemsProperties into groups and builds two ChangingFrequency schedules.
 * Restart must run before any planning, because it creates the request list and the blocked-part
 * list. PlanObstacles or PlanTutorialObstacles turn a range of part indexes into ObstacleRequest
 * entries in the shared requests list. GenerateObstacle later finds the requests matching a
 * terrain part's IndexNumber and spawns them, and Update drops spawned items whose parent is no
 * longer a terrain part.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

//--------------------------------------

public class ObstaclesController : MonoBehaviour
{

	//--------------------------------------

	//--------------------------------------
	// PUBLIC VARIABLES
	//--------------------------------------
	
	public List<Obstacle> obstacles;
	/// <summary>
	/// Parts with an index below this get nothing from GenerateObstacle, whatever was requested for
	/// them.
	/// </summary>
	public int startAtPart;
	/// <summary>
	/// Every spawned item still tracked; Update prunes it, and ReinitBottles and
	/// HideCurrentObstacles walk it.
	/// </summary>
	public List<Obstacle> generatedObstacles;
	//--------------------------------------
	// PRIVATE VARIABLES
	//--------------------------------------

	[HideInInspector]
	public bool generationEnabled = true;

	/// <summary>
	/// Normal-mode bottle run lengths, counted by PlanAlcoholNormal only on parts without a bottle
	/// slot: with a period of 2, a wine run of 8 spans about 16 parts and a gap of 13 about 26.
	/// </summary>
	private int wineSeriesLenght = 8;
	private int noWineSeriesLenght = 13;

	/// <summary>
	/// Obstacles placed per series before PlanObstacles toggles between all-stripe and one-stripe
	/// obstacles; the test compares against length + 1, so each series holds six slots.
	/// </summary>
	private int allStripesSeriesLenght = 5;
	private int oneStripeSeriesLenght = 5;

	/// <summary>
	/// Gives normal-mode bottles a period of ceil(1 / 0.5) = 2 parts and powerups a period of
	/// ceil(1 / 0.005) = 200 parts.
	/// </summary>
	private float alcoholFreq = 0.5f;
	private float powerupsFreq = 0.005f;

	/// <summary>
	/// Count of spawned requests, incremented by GenerateObstacle and zeroed in Restart.
	/// </summary>
	private int obstaclesGenerated;

	// INSTANCES
	
	private List<int> obstaclesLastIndexes;
	
	//

	private List<ObstacleRequest> requests;

	/// <summary>
	/// obstaclesFreq sets the spacing between planned obstacles, and doubleStripeFreq sets the
	/// chance of a second-lane copy in one-stripe series; both drift once per scheduled obstacle
	/// slot.
	/// </summary>
	private ChangingFrequency obstaclesFreq;
	private ChangingFrequency doubleStripeFreq;

	//

	private List<Obstacle> oneStripeObstacles;
	/// <summary>
	/// Filled in Awake by ObstacleWidth; PlanObstacles draws from one list or the other depending
	/// on the current series.
	/// </summary>
	private List<Obstacle> allStripeObstacles;

	//
	
	private List<int> noObstaclesParts;

	//--------------------------------------

	public class ObstacleRequest
	{
		/// <summary>
		/// One planned spawn: the prefab type, the terrain part index it belongs to, its lane and
		/// height, and an optional payload handed to InitObstacle.
		/// </summary>
		public ObstacleRequest()
		{
		}
		
		/// <summary>
		/// Copies every property except FreeStripes, so the extra enemy and second-lane copies keep
		/// FreeStripes null and give nearby bottles no forced lane.
		/// </summary>
		public ObstacleRequest(ObstacleRequest request)
		{
			Type = request.Type;
			IndexNumber = request.IndexNumber;
			InitObj = request.InitObj;
			Stripe = request.Stripe;
			Height = request.Height;
		}
		
		//
		
		public Obstacle.ObstacleType Type { get; set; }
		
		public int IndexNumber { get; set; }

		public object InitObj { get; set; }
		
		/// <summary>
		/// Lane, nominally -1, 0 or 1; bottles can take halfway values such as 0.5 while sliding
		/// between lanes.
		/// </summary>
		public float Stripe { get; set; }
		
		/// <summary>
		/// A world height for obstacles; a signed offset within -1..1 for bottles and powerups.
		/// </summary>
		public float Height { get; set; }
		
		//
		
		public List<int> FreeStripes { get; set; }

		//
		
		public void Init()
		{
			// Only arc types set FreeStripes, the lane GetAlcoholInfo steers nearby bottles into.
			// A plain Arc picks -1, 0 or 1, because the upper bound of the int Random.Range is
			// exclusive. Every other type keeps FreeStripes null.
			switch (Type)
			{
				case Obstacle.ObstacleType.Arc:
					FreeStripes = new List<int> {Random.Range(-1, 2)};
					break;
				
				case Obstacle.ObstacleType.ArcMiddle:
					FreeStripes = new List<int> {0};
					break;
				
				case Obstacle.ObstacleType.ArcLeft:
					FreeStripes = new List<int> {-1};
					break;
				
				case Obstacle.ObstacleType.ArcRight:
					FreeStripes = new List<int> {1};
					break;
			}
		}

		public override string ToString()
		{
			return string.Format("ObstacleRequest. Type: {0}. Index: {1}. Stripe: {2}. Height: {3}. InitObj: {4}.", Type, IndexNumber, Stripe, Height, InitObj);
		}
		
		//
	}
	
	//--------------------------------------

	public class ChangingFrequency
	{
		/// <summary>
		/// The live value moves with Change, while the value last assigned through Frequency is
		/// kept for Reset.
		/// </summary>
		private float initialFrequency;

		private float frequency;

		//
		
		public float Min { private get; set; }

		public float Max { private get; set; }

		public float ChangeCoefficient { private get; set; }
		
		//

		public void Change()
		{
			// Multiply, then clamp: 0.1 with coefficient 1.05 and Max 0.2 gives 0.105; a
			// coefficient below 1 shrinks the value down to Min.
			frequency *= ChangeCoefficient;

			if (frequency > Max)
			{
				frequency = Max;
			}

			if (frequency < Min)
			{
				frequency = Min;
			}
		}

		//

		public float Frequency
		{
			get
			{
				return frequency;
			}

			set
			{
				frequency = value;
				// Assigning Frequency also makes it the value Reset returns to.
				initialFrequency = frequency;
			}
		}

		/// <summary>
		/// Parts between events: a frequency of 0.105 gives ceil(9.52) = 10.
		/// </summary>
		public int Period => Mathf.CeilToInt(1f / Frequency);
		
		//

		public void Reset()
		{
			frequency = initialFrequency;
		}
	}
	
	//--------------------------------------

	public const int TutorialLength = 330;
	
	//

	private static readonly int[] TutorialObstaclePositionsConst = new[]
	{
		50, 70, 90, 110,
		160, 175, 190,
		232, 250,
		260
	};

	/// <summary>
	/// Set to the shared constant array by PlanTutorialObstacles; each entry is the part index of
	/// one tutorial request, in order.
	/// </summary>
	public int[] tutorialObstaclePositions;

	/// <summary>
	/// Result of GetAlcoholInfo: a height offset and, when StripeSet is true, a lane taken from a
	/// nearby obstacle's FreeStripes.
	/// </summary>
	private class AlcoholBottleInfo
	{
		public float Height { get; set; }
		
		public int Stripe { get; set; }
		
		public bool StripeSet { get; set; }
	}
	
	//--------------------------------------

	public static ObstaclesController Instance { get; private set; }

	/// <summary>
	/// Prefabs that pass Obstacle.IsObstacle; Awake splits them into the one-stripe and all-stripe
	/// lists.
	/// </summary>
	private List<Obstacle> Obstacles { get; set; }
	
	/// <summary>
	/// Powerup prefabs for PlanObstacles; in survival mode only GoldenStaff and Claw.
	/// </summary>
	private List<Obstacle> Powerups { get; set; }

	private Obstacle Wine { get; set; }
	
	/// <summary>
	/// Spacing of normal-mode bottles in parts: ceil(1 / 0.5) = 2.
	/// </summary>
	public int AlcoholPeriod => Mathf.CeilToInt(1f / alcoholFreq);

	//--------------------------------------

	public static ObstacleRequest NearestObstacleOfType(Obstacle.ObstacleType type, int index, int dist)
	{
		// Searches the whole shared requests list, so it also sees planned bottles and powerups.
		return NearestObstacle(Instance.requests.Where(request => request.Type == type).ToList(), index, dist);
	}

	/// <summary>
	/// Returns the request with the smallest index gap within dist, inclusive. An exact match
	/// returns at once, and ties keep the earlier entry because the comparison is strict. Empty
	/// input, or nothing in range, yields null. Example: index 100, dist 5, requests at 96 then
	/// 104: 96 is taken and 104 does not beat it.
	/// </summary>
	private static ObstacleRequest NearestObstacle(ICollection<ObstacleRequest> reqs, int index, int dist)
	{
		if (reqs.Count == 0)
		{
			return null;
		}
		
		//
		
		ObstacleRequest nearest = null;
		
		foreach (var request in reqs)
		{
			if (Mathf.Abs(request.IndexNumber - index) > dist)
			{
				continue;
			}

			if (request.IndexNumber - index == 0)
			{
				return request;
			}
			
			if (nearest == null)
			{
				nearest = request;
				continue;
			}
			
			if (Mathf.Abs(request.IndexNumber - index) < Mathf.Abs(nearest.IndexNumber - index))
			{
				nearest = request;
			}
		}
		
		return nearest;
	}
	
	private static Obstacle GetObstacle(Obstacle.ObstacleType type)
	{
		// First prefab of this type, or null when none matches.
		return Instance.obstacles.FirstOrDefault(obstacle => obstacle.Type == type);
	}

	//

	private List<Obstacle> GetObstaclesForEnvironment(List<Obstacle> obstacles, BuildingsController.Environment.EnvironmentType environment)
	{
		// Keeps only the obstacles whose environmentTypes list holds the given environment.
		return obstacles.Where(obstacle => obstacle.environmentTypes.Exists(type => type == environment)).ToList();
	}
	
	//

	public List<int> PlanTutorialObstacles()
	{
		// Queues the fixed tutorial sequence: four arcs with set open lanes, three bridges, a
		// lantern arc and two dragon fires. It returns the parts kept clear around each of them.
		tutorialObstaclePositions = TutorialObstaclePositionsConst;
		
		//
		
		List<ObstacleRequest> obsReqs = new List<ObstacleRequest>
		{
			new ObstacleRequest
			{
				// Tutorial arcs get FreeStripes here rather than through Init, so their open lane
				// is always left, middle, right, then middle.
				Type = Obstacle.ObstacleType.ArcLeft,
				IndexNumber = tutorialObstaclePositions[0],
				FreeStripes = new List<int> {-1}
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.ArcMiddle,
				IndexNumber = tutorialObstaclePositions[1],
				FreeStripes = new List<int> {0}
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.ArcRight,
				IndexNumber = tutorialObstaclePositions[2],
				FreeStripes = new List<int> {1}
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.ArcMiddle,
				IndexNumber = tutorialObstaclePositions[3],
				FreeStripes = new List<int> {0}
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.Bridge,
				IndexNumber = tutorialObstaclePositions[4]
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.Bridge,
				IndexNumber = tutorialObstaclePositions[5]
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.Bridge,
				IndexNumber = tutorialObstaclePositions[6]
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.ArcLanterns,
				IndexNumber = tutorialObstaclePositions[7]
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.DragonsFire,
				IndexNumber = tutorialObstaclePositions[8]
			},
			
			new ObstacleRequest
			{
				Type = Obstacle.ObstacleType.DragonsFire,
				IndexNumber = tutorialObstaclePositions[9]
			}
		};
		
		//

		List<int> noObs = new List<int>();
		
		//

		foreach (var obsReq in obsReqs)
		{
			Obstacle obs = GetObstacle(obsReq.Type);

			// Half-width in parts: a length of 10 gives floor(2.5) = 2, so five indexes from
			// IndexNumber - 2 to IndexNumber + 2 are added.
			int wdth = Mathf.FloorToInt(obs.lenght / 4f);
			
			//

			if (obs.lenght < 0.001f)
			{
				// Zero-length obstacles keep no neighbouring parts clear.
				continue;
			}
			
			//

			for (int i = -wdth; i != wdth + 1; i++)
			{
				noObs.Add(obsReq.IndexNumber + i);
			}
		}
		
		//

		requests.AddRange(obsReqs);
		
		//

		return noObs;
	}

	/// <summary>
	/// Plans count parts from absolute index startAt: obstacles first, then bottles around them,
	/// then powerups that keep clear of both. Everything is appended to requests. The loop index i
	/// is relative, so i + startAt is the absolute part. Returns the parts flanking obstacles in
	/// the Day environment.
	/// </summary>
	public List<int> PlanObstacles(int count, int startAt, BuildingsController.Environment.EnvironmentType environment)
	{
		List<ObstacleRequest> obsReqs = new List<ObstacleRequest>();

		List<int> noObs = new List<int>();
		
		//

		int obsGenerated = 0;

		bool oneStripe = false;

		// The first obstacle sits one period in. Later gaps use the period after each Change, so
		// spacing tightens or widens as the run goes on.
		int nextObs = obstaclesFreq.Period;
		
		//

		for (int i = 0; i != count; i++)
		{
			if (i != nextObs)
			{
				continue;
			}
			
			//

			obstaclesFreq.Change();
			// Both frequencies drift once per scheduled slot, including slots later skipped on
			// blocked parts.
			doubleStripeFreq.Change();
			//

			if ((!oneStripe && obsGenerated >= allStripesSeriesLenght + 1) || (oneStripe && obsGenerated >= oneStripeSeriesLenght + 1))
			{
				// On a series switch into one-stripe mode, the current slot is used at once.
				// Switching back to all-stripe mode drops the slot and sets the next one 20 parts
				// ahead, leaving a gap.
				oneStripe = !oneStripe;
				
				obsGenerated = 0;
				
				//
				if (!oneStripe) {
					Debug.Log("CADA CUANDO SUCEDE ESTA VAINNAAAAA CHAMOO DE PAAANAA????   " + oneStripe);
					nextObs = i + 20;
					continue;
				}
			}
			Debug.Log("IS One Strip¿? : " + oneStripe +" cObst " + obsGenerated + " allStripeObstacles : |" + allStripesSeriesLenght + " ...  "+ oneStripeSeriesLenght + "|  AND nextObst :" + nextObs );
			Debug.Log("Cuanto se le agrega a nextObst ??: " +obstaclesFreq.Period + "_ pero este valor puede cambiar ");
			nextObs += obstaclesFreq.Period;
			obsGenerated++;
			
			//

			if (noObstaclesParts.Contains(i + startAt))
			{
				// Parts cleared by RemoveObstacleRequests(startAt, count) still use up the slot
				// and count toward the series, but get no obstacle.
				continue;
			}

			var obstacles = GetObstaclesForEnvironment(oneStripe ? oneStripeObstacles : allStripeObstacles, environment);
			
			var freqs = obstacles.Select(obstacle => obstacle.Frequency).ToArray();

			// Tools.IntFromProbabilities picks an index from the prefabs' Frequency values.
			Obstacle obstacle = obstacles[Tools.IntFromProbabilities(freqs)];

			// All-stripe obstacles get a random lane from -1 to 1; one-stripe ones start in lane
			// 0.
			int freeStripe = obstacle.Width == Obstacle.ObstacleWidth.AllStripes ? Random.Range(-1, 2) : 0;
			//--- se le suma más 20 para que los dragones vengan mas largos :v
			float height = obstacle.Position == Obstacle.ObstaclePosition.CharacterLevel ? PersonController.Instance.StationaryPosition.y : TerrainController.Instance.transform.position.y;

			Debug.Log("Al " + i + " = index del obstáculo le añadimos 20. osea: " + (i + startAt + (obstacle.Type == Obstacle.ObstacleType.Dragon || obstacle.Type == Obstacle.ObstacleType.Enemie ? 20 : 0)));
			
			// Dragon and Enemie requests are pushed 20 parts further on and carry their lane as
			// InitObj; the clearance added to noObs below uses the unshifted index.
			ObstacleRequest request = new ObstacleRequest
			{
				IndexNumber = i + startAt + (obstacle.Type == Obstacle.ObstacleType.Dragon || obstacle.Type == Obstacle.ObstacleType.Enemie ? 20 : 0), 
				Type = obstacle.Type,
				Stripe = freeStripe,
				Height = height,
				InitObj = (obstacle.Type == Obstacle.ObstacleType.Dragon || obstacle.Type == Obstacle.ObstacleType.Enemie)
					? (object) freeStripe
					: null
			};

			// Init fills FreeStripes for arc types only.
			request.Init();
			Debug.Log(""+request.Type + " en el index:  " + request.IndexNumber);
			obsReqs.Add(request);
			
			//Grupo de enemigos, enemigos de la luz 12-04-20
			if (request.Type == Obstacle.ObstacleType.Enemie) {

				//devuelve una llista de las requests
				 List<ObstacleRequest> obsReqsEnemies = new List<ObstacleRequest>();

				//bucle en el cual solo hará uan iteracion porque unicamente queremos añadir 1 enemigo (mas)
				for (int j = 0; j < 1; j++) {
					//Un for para el numero de stripes
					for (int k = 1; k < 3; k++) {
						// Adds two Enemie copies at IndexNumber + 1 and + 2 in the same lane,
						// making a group of three on consecutive parts.
						if (j == 0) {
							ObstacleRequest obsReqEnemie = new ObstacleRequest(request);

							obsReqEnemie.IndexNumber = request.IndexNumber + k;

							obsReqsEnemies.Add(obsReqEnemie);
						}
					}
				}
				//se incerta en una posición de la request original la posición de la nueva request del enemigo
				//esto se repite la cantidad de veces que quieras añadir como enemigos
				obsReqs.AddRange(obsReqsEnemies);
			}

			// In one-stripe series, once doubleStripeFreq reaches 0.1, it is also the chance of a
			// copy in another lane: from lane 0 the copy goes to -1 or 1 with equal odds.
			if (oneStripe && doubleStripeFreq.Frequency >= 0.1f)
			{
				if (doubleStripeFreq.Frequency >= Random.value)
				{
					ObstacleRequest request2 = new ObstacleRequest(request);

					List<int> stripes = new List<int> {-1, 0, 1};

					stripes.Remove(Mathf.RoundToInt(request.Stripe));

					request2.Stripe = stripes[Random.Range(0, stripes.Count)];

					obsReqs.Add(request2);
				}
			}
			
			//

			if (obstacle.lenght > 0.001f)
			{
				// Clearance is recorded only in the Day environment, floor(length / 4) parts on
				// each side.
				if (environment == BuildingsController.Environment.EnvironmentType.Day)
				{
					int wdth = Mathf.FloorToInt(obstacle.lenght / 4f);
					
					//

					for (int j = -wdth; j != wdth + 1; j++)
					{
						noObs.Add(i + startAt + j);
					}
				}
			}
		}
		//
		Debug.Log("Cuantos Obstaculos _ " + obsReqs.Count);
		Debug.Log("AHORA VAMOS CON EL ALCOHOOL NENEÉÉ!");
		// Bottles are planned against the obstacle requests alone, before any powerup exists.
		List<ObstacleRequest> alco = GameController.IsSurvival
			? PlanAlcoholSurvival(count, startAt, obsReqs)
			: PlanAlcoholNormal(count, startAt, obsReqs);

		//

		int powerupsPeriod = Mathf.CeilToInt(1f / powerupsFreq);
		
		List<ObstacleRequest> powReqs = new List<ObstacleRequest>();
		
		//
		
		for (int i = 0; i != count; i++)
		{
			// With a 200-part period this fires at i = 199, 399 and so on; a count below 200 plans
			// no powerup.
			if ((i + 1) % powerupsPeriod != 0)
			{
				continue;
			}

			//

			var freqs = Powerups.Select(pUp => pUp.Frequency).ToArray();

			Obstacle powerup = Powerups[Tools.IntFromProbabilities(freqs)];

			//

			ObstacleRequest request = NearestObstacle(obsReqs, i + startAt, 5);

			// A powerup within 5 parts of an obstacle moves to 5 parts before it. For example,
			// slot 300 with an obstacle at 303 becomes index 298. Otherwise it stays on its own
			// part.
			int index = request == null ? i + startAt : request.IndexNumber - 5;

			//

			ObstacleRequest nearestAlcohol = NearestObstacle(alco, index, 2);
			int stripe;
			do
			{
				// Re-rolls until the lane differs from any bottle within 2 parts; with three lanes
				// and one bottle to avoid, this always ends.
				stripe = Random.Range(-1, 2);
			} while (nearestAlcohol != null && Mathf.RoundToInt(stripe) == Mathf.RoundToInt(nearestAlcohol.Stripe));
			
			//

			ObstacleRequest powReq = new ObstacleRequest
			{
				Type = powerup.Type,
				IndexNumber = index,
				Stripe = stripe,
				Height = Tools.RandomBool && !PersonController.Instance.IsFlyMode ? 1 : -1
			};

			//

			powReqs.Add(powReq);
		}
		
		//

		List<ObstacleRequest> allObsReqs = new List<ObstacleRequest>();
		
		// Obstacles, bottles and powerups go into requests together, after anything already there.
		allObsReqs.AddRange(obsReqs);
		allObsReqs.AddRange(alco);
		allObsReqs.AddRange(powReqs);
		
		requests.AddRange(allObsReqs);
		
		//

		return noObs;
	}

	//

	private int GetNextAlcoholSurvivalIndex(int currentIndex)
	{
		// Speed at the moment the person reaches this part, taking each part as 2 *
		// RoadPartHalfLenght long.
		float speed = PersonController.Instance.SpeedAtTime(PersonController.Instance.TimeAtZ(currentIndex * TerrainController.RoadPartHalfLenght * 2));

		// Mean bottle spacing in parts, from speed, BottleAlcohol and the alcohol decrease rate,
		// divided by 8.
		float mediumBecauseOfAExtraCause = speed * PersonController.BottleAlcohol / PersonController.Instance.alcoholDecSpeed / 8f;

		// Below part 1000 the spacing scales with the index, so bottles come more often early: at
		// part 250 it is a quarter of the full value.
		float avgPeriod = currentIndex > AlcoholSurvivalDecreacingLenght ? mediumBecauseOfAExtraCause : mediumBecauseOfAExtraCause * (currentIndex / (float) AlcoholSurvivalDecreacingLenght);
		
		//

		return currentIndex + Mathf.FloorToInt(Tools.RandomExp(2, avgPeriod, mediumBecauseOfAExtraCause));
	}
	
	/// <summary>
	/// Each survival bottle lands on the index drawn by GetNextAlcoholSurvivalIndex, and the next
	/// index is drawn from there. The first target is drawn from startAt, so startAt itself gets a
	/// bottle only if the draw is zero.
	/// </summary>
	private List<ObstacleRequest> PlanAlcoholSurvival(int count, int startAt, List<ObstacleRequest> obstaclesReq)
	{        
		List<ObstacleRequest> alcoReq = new List<ObstacleRequest>();
		
		//

		int nextAlco = GetNextAlcoholSurvivalIndex(startAt);
		
		//

		for (int i = 0; i != count; i++)
		{
            if (i + startAt != nextAlco)
            {
                continue;
            }
            
            //

            nextAlco = GetNextAlcoholSurvivalIndex(nextAlco);
            
            //

            AlcoholBottleInfo info = GetAlcoholInfo(i + startAt, obstaclesReq, null, default);

            // The lane comes from a nearby obstacle's FreeStripes when one is set, otherwise at
            // random. No alcoholPeriod is passed, so UpDown obstacles get a random side.
            alcoReq.Add(new ObstacleRequest
            {
              IndexNumber = i + startAt,
              Type = Obstacle.ObstacleType.Alcohol,
              Stripe = info.StripeSet ? info.Stripe : Random.Range(-1, 2),
              Height = info.Height
            }); 
		}
		
		//

		return alcoReq;
	}

	//

	private List<ObstacleRequest> PlanAlcoholNormal(int count, int startAt, List<ObstacleRequest> obstaclesReq)
	{
		// Alternates wine runs and empty runs, putting a bottle every period parts inside a run
		// and steering lanes so neighbouring bottles form smooth lines.
		List<ObstacleRequest> alcoReq = new List<ObstacleRequest>();

		//

		int alcoSeriesCount = 0;

		// Starts in a wine run on a random lane.
		bool wine = true;

		int stripe = Random.Range(-1, 2);

		//
		
		int noStripeSerCount = 0;

		//

		int every = Mathf.CeilToInt(1f / alcoholFreq);
		
		//
		
		for (int i = 0; i != count; i++)
		{
			// The run counter advances only on parts without a bottle slot (odd i when every is
			// 2), so a run of 8 spans 16 parts; the switching part itself is not counted.
			if (!wine && alcoSeriesCount >= noWineSeriesLenght || wine && alcoSeriesCount >= wineSeriesLenght)
			{
				wine = !wine;
				alcoSeriesCount = 0;
				// Resetting noStripeSerCount makes the first bottle of each run, where both
				// counters are 0, trigger a lane change.
				noStripeSerCount = 0;
			}
			else if (i % every != 0)
			{
				alcoSeriesCount++;
			}
			
			//

			if (!wine || i % every != 0)
			{
				continue;
			}

			//

			AlcoholBottleInfo info = GetAlcoholInfo(i + startAt, obstaclesReq, alcoReq, every);
            
			// needToChange marks the end of a stretch on one lane.
			bool needToChange = alcoSeriesCount == noStripeSerCount;

			int origStripe = 0;
			
			//
			
			if (info.StripeSet || needToChange)
			{
				//
            
				if (info.StripeSet)
				{
					if (stripe != info.Stripe)
					{
						// When a nearby obstacle requires another lane, earlier bottles are
						// rewritten into a ramp in half-lane steps, at most maxLen - 1 of them.
						// Example: stripe -1 and target 1 give maxLen 4, and the last three
						// bottles become 0.5, 0 and -0.5, so the line runs -0.5, 0, 0.5, 1.
						int maxLen = Mathf.Abs(info.Stripe) * 2 + Mathf.Abs(stripe * 2);

						//
                        
						for (int j = 0; j != maxLen - 1; j++)
						{
							// Stops when too few bottles exist to read the pair checked below.
							if (alcoReq.Count < (j == 0 ? 1 : j + 2))
							{
								break;
							}
                        
							// The ramp reaches back only along an unbroken chain: each bottle must
							// be exactly every parts from the next.
							if (j == 0 && Mathf.Abs(alcoReq[alcoReq.Count - j - 1].IndexNumber - (i + startAt)) != every)
							{
								break;
							}

							//
                        
							if (j != 0 && Mathf.Abs(alcoReq[alcoReq.Count - j - 1].IndexNumber - alcoReq[alcoReq.Count - j - 2].IndexNumber) != every)
							{
								break;
							}
							
							//
                        
							alcoReq[alcoReq.Count - j - 1].Stripe = info.Stripe + (stripe > info.Stripe ? 1 : -1) * ((j + 1) / 2f);
						}

						//

						stripe = info.Stripe;
					}
				}
				else if (needToChange)
				{
					// Without a forced lane, an edge lane steps to the middle and the middle lane
					// moves to a random side.
					origStripe = stripe;
					
					if (stripe == -1)
					{
						stripe++;
					}
					else if (stripe == 1)
					{
						stripe--;
					}
					else
					{
						stripe += Tools.RandomBool ? 1 : -1;
					}
				}
            
				// The next lane change comes after a random stretch from Tools.RandomExp, rounded
				// up and measured on the same run counter.
				noStripeSerCount = alcoSeriesCount + Mathf.CeilToInt(Tools.RandomExp(2, 2, 7.5f));
			}

			//
			
			if (needToChange && !info.StripeSet && alcoReq.Count > 0)
			{
				if (Mathf.Abs(alcoReq[alcoReq.Count - 1].IndexNumber - (i + startAt)) == every)
				{
					// The previous bottle, if adjacent, is set halfway: a move from lane 1 to lane
					// 0 makes it 0.5.
					alcoReq[alcoReq.Count - 1].Stripe = (stripe + origStripe) / 2f;
				}
			}
			
			//

			alcoReq.Add(new ObstacleRequest
			{
				IndexNumber = i + startAt,
				Type = Obstacle.ObstacleType.Alcohol,
				Stripe = stripe,
				Height = info.Height
			});
		}

		//

		return alcoReq;
	}

	/// <summary>
	/// Uses the nearest obstacle request within 5 parts of currentIndex to choose a bottle lane and
	/// height. alcoReq and alcoholPeriod are read only for UpDown obstacles, and only when
	/// alcoholPeriod has a value.
	/// </summary>
	private AlcoholBottleInfo GetAlcoholInfo(int currentIndex, List<ObstacleRequest> obstaclesReq,  List<ObstacleRequest> alcoReq, int? alcoholPeriod)
	{
		ObstacleRequest obsReq = NearestObstacle(obstaclesReq, currentIndex, 5);
            
		//
            
		Obstacle nearObs = obsReq == null ? null : GetObstacle(obsReq.Type);
            
		//
            
		int nearDist = obsReq == null ? 0 : Mathf.Abs(obsReq.IndexNumber - currentIndex);
            
		//
            
		float h = 0;
            
		//
            
		int stripe = 0;
            
		bool stripeSet;

		if (obsReq != null && obsReq.FreeStripes != null && obsReq.FreeStripes.Count > 0)
		{
			// Random pick among the obstacle's open lanes; null or empty FreeStripes leaves the
			// lane unset.
			stripe = obsReq.FreeStripes[Random.Range(0, obsReq.FreeStripes.Count)];
                
			//
                
			stripeSet = true;
		}
		else
		{
			stripeSet = false;
		}
            
		//

		if (nearObs != null)
		{
			// Only obstacles avoided by going up or down lift or lower bottles; the rest leave the
			// height at 0.
			if (nearObs.AvoidWay == Obstacle.ObstacleAvoidWay.Up || nearObs.AvoidWay == Obstacle.ObstacleAvoidWay.Down || nearObs.AvoidWay == Obstacle.ObstacleAvoidWay.UpDown)
			{
				int dir = 0;

				//
                    
				if (nearObs.AvoidWay == Obstacle.ObstacleAvoidWay.Up)
				{
					dir = 1;
				}
				else if (nearObs.AvoidWay == Obstacle.ObstacleAvoidWay.Down)
				{
					dir = -1;
				}
				else
				{
					if (alcoholPeriod != null)
					{
						// For UpDown, the bottle follows the side of a bottle within one period
						// plus one, so a run stays above or below together; otherwise it picks a
						// side at random.
						ObstacleRequest obs = NearestObstacle(alcoReq, currentIndex, alcoholPeriod.Value + 1);
                                
						if (obs != null && Mathf.Abs(obs.Height) > 0.0001f)
						{
							dir = obs.Height > 0 ? 1 : -1;
						}
						else
						{
							dir = Tools.RandomBool ? 1 : -1;
						}
					}
					else
					{
						dir = Tools.RandomBool ? 1 : -1;
					}
				}

				//

				h = (5 - nearDist) / (float) 5 * dir;
			}
		}

		//
		return new AlcoholBottleInfo
		{
			Height = h,
			Stripe = stripe,
			StripeSet = stripeSet
		};
	}

	/// <summary>
	/// Calls InitObstacle(null) again on every spawned bottle.
	/// </summary>
	public static void ReinitBottles()
	{
		List<Obstacle> alco = Instance.generatedObstacles.Where(obstacle => obstacle.Type == Obstacle.ObstacleType.Alcohol).ToList();
            
		//

		foreach (var obs in alco)
		{
			obs.InitObstacle(null);
		}
	}

	//--------------------------------------

	//--------------------------------------
	// UNITY MESSAGES
	//--------------------------------------

	void Awake()
	{
		// The static members read Instance, so they need Awake to have run.
		Instance = this;

		//

		obstacles = new List<Obstacle>();
		// Both property sources are merged; GetObstacle returns the first prefab of a type if a
		// type appears twice.
		obstacles.AddRange(HidrancesProperties.Instance.obstacles);
		obstacles.AddRange(ItemsProperties.Instance.obstacles);

		//

		Obstacles = obstacles.Where(obstacle => Obstacle.IsObstacle(obstacle.gameObject)).ToList();

		// In survival mode only GoldenStaff and Claw prefabs count as powerups.
		Powerups = obstacles.Where(obstacle => GameController.IsSurvival ? (obstacle.Type == Obstacle.ObstacleType.GoldenStaff || obstacle.Type == Obstacle.ObstacleType.Claw) : Obstacle.IsPowerUp(obstacle.gameObject)).ToList();
            
		// First throws if no prefab passes IsAlcohol.
		Wine = obstacles.Where(obstacle => Obstacle.IsAlcohol(obstacle.gameObject)).First();

		//

		oneStripeObstacles = Obstacles.Where(obstacle => obstacle.Width == Obstacle.ObstacleWidth.OneStripe).ToList();
		allStripeObstacles = Obstacles.Where(obstacle => obstacle.Width == Obstacle.ObstacleWidth.AllStripes).ToList();
		
		//

		obstaclesFreq = new ChangingFrequency
		{
			Frequency = SpeedProperties.Instance.obstaclesFreqFrequence,
			Min = SpeedProperties.Instance.obstaclesFreqMin,
			Max = SpeedProperties.Instance.obstaclesFreqMax,
			ChangeCoefficient = SpeedProperties.Instance.obstaclesFreqChangeCoefficient
		};

		// Start value, bounds and coefficient come from SpeedProperties, and the start value
		// becomes the Reset target.
		doubleStripeFreq = new ChangingFrequency
		{
			Frequency = SpeedProperties.Instance.doubleStripeFreqFrequence,
			Min = SpeedProperties.Instance.doubleStripeFreqMin,
			Max = SpeedProperties.Instance.doubleStripeFreqMax,
			ChangeCoefficient = SpeedProperties.Instance.doubleStripeFreqChangeCoefficient
		};
	}

    void Start()
    {
        // HERE ADD OBSTACLES FOR POOLING
        foreach (Obstacle obstacle in obstacles)
        {
	        // Pool sizes: 100 copies for bottles, 15 for every other prefab.
	        ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement
	        {
		        obj = obstacle.transform,
		        count = obstacle.Type == Obstacle.ObstacleType.Alcohol ? 100 : 15
	        });
        }
    }
    
    public void Restart()
    {
        // Rebuilt on each restart so the powerup set follows the current
        // GameController.IsSurvival.
        Powerups = obstacles.Where(obstacle => GameController.IsSurvival ? (obstacle.Type == Obstacle.ObstacleType.GoldenStaff || obstacle.Type == Obstacle.ObstacleType.Claw) : Obstacle.IsPowerUp(obstacle.gameObject)).ToList();
        
        //

        requests = new List<ObstacleRequest>();

        //

        obstaclesGenerated = 0;
        // requests and noObstaclesParts are created in Restart, so it must run before any planning
        // or request call.
        generatedObstacles = new List<Obstacle>();

        //

        obstaclesLastIndexes = new List<int>();

        for (int i = 0; i != obstacles.Count; i++)
        {
	        // One -1 entry per prefab.
	        obstaclesLastIndexes.Add(-1);
        }
        
        //
        
        obstaclesFreq.Reset();
        // Both frequencies go back to their configured start values.
        doubleStripeFreq.Reset();
        
        //
        
        noObstaclesParts = new List<int>();
    }
    
    /// <summary>
    /// Each frame, drops spawned items that have left a terrain part.
    /// </summary>
    void Update()
    {
        UpdatedDestroyedObstacles();	
    }

    //

    public static void AddObstacleRequest(Obstacle.ObstacleType type, object initObject, int currentIndex, float speed, float time)
    {
	    // Turns a delay into parts ahead: speed 20 and time 3 give round(60 / 4) = 15 parts past
	    // currentIndex.
	    int index = currentIndex + Mathf.RoundToInt(speed * time / 4f);

	    AddObstacleRequest(type, initObject, index);
    }

    public static void AddObstacleRequest(Obstacle.ObstacleType type, object initObject, int index)
    {
	    // Lane and height are not set here, so both stay 0.
	    Instance.requests.Add(new ObstacleRequest
	    {
		    Type = type,
		    IndexNumber = index,
		    InitObj = initObject
	    });
    }

    public static void RemoveObstacleRequests(int startAt, int count)
    {
	    // Removes only requests whose type passes Obstacle.IsObstacleType and whose index is in
	    // [startAt, startAt + count); requests of any other type stay.
	    var requestsToRemove = Instance.requests.Where(request => Obstacle.IsObstacleType(request.Type) && request.IndexNumber >= startAt && request.IndexNumber < startAt + count).ToList();
	    
	    foreach (var request in requestsToRemove)
	    {
		    Instance.requests.Remove(request);
	    }
	    
	    //
	    
	    BuildingsController.RemoveOccupiedParts(startAt, count);
	    
	    //
	    
	    for (int i = 0; i < count; i++)
	    {
		    // Later PlanObstacles calls skip obstacles on these parts; the list keeps growing
		    // until Restart.
		    Instance.noObstaclesParts.Add(i + startAt);
	    }
    }

    public static void HideCurrentObstacles()
    {
	    foreach (var obstacle in Instance.generatedObstacles)
	    {
		    if (Obstacle.IsObstacle(obstacle.gameObject))
		    {
			    // Only items that pass IsObstacle are deactivated; the rest stay active.
			    obstacle.gameObject.SetActiveRecursively(false);
		    }
	    }
    }

	void UpdatedDestroyedObstacles()
	{
		// A spawned item counts as gone when its parent has no TerrainPart component.
		var destroyed = generatedObstacles.Where(obst => obst.transform.parent.GetComponent<TerrainPart>() == null).ToList();

		foreach (var obstacle in destroyed)
		{
			generatedObstacles.Remove(obstacle);
		}
	}

	static int GetLastObstacleIndex(Obstacle.ObstacleType type)
	{
		Obstacle last = null;
		int lastIndex = -1;
       
		foreach (var obstacle in Instance.generatedObstacles)
		{
			if (last != null)
			{
				lastIndex = last.IndexNumber;
			}
			
			if (obstacle.Type == type && obstacle.IndexNumber > lastIndex)
			{
				last = obstacle;
			}
		}

		return lastIndex;
	}
	
	/// <summary>
	/// Collects the requests whose IndexNumber equals currIndex exactly, in list order.
	/// </summary>
	static List<ObstacleRequest> GetObstacleRequest(int currIndex)
	{
		List<ObstacleRequest> reqs = new List<ObstacleRequest>();

		for (int i = 0; i != Instance.requests.Count; i++)
		{
			var request = Instance.requests[i];
			
			if (request.IndexNumber != currIndex)
			{   
				continue;
			}
        
			reqs.Add(request);
		}

		return reqs;
	}
	
	/// <summary>
	/// Removes every request at this part, whatever its type.
	/// </summary>
	public static void RemoveObstacleRequests(int currIndex)
	{
		List<ObstacleRequest> reqs = GetObstacleRequest(currIndex);

		foreach (var request in reqs)
		{
			Instance.requests.Remove(request);
		}
	}

	static bool ObstacleRequested(Obstacle.ObstacleType type)
	{
		return Instance.requests.Any(request => request.Type == type);
	}


	static void RemoveOlderRequests(int index)
	{
		// Drops every request with an index below the given one, whatever its type.
		var older = Instance.requests.Where(request => request.IndexNumber < index).ToList();
        
		foreach (var request in older)
		{
			Instance.requests.Remove(request);
		}
	}
	
	#region GENERATION

	/// <summary>
	/// Number of parts over which survival bottle spacing ramps up to its full mean.
	/// </summary>
	private const int AlcoholSurvivalDecreacingLenght = 1000;
	
	/// <summary>
	/// Spawns the content planned for one terrain part; parent must carry a TerrainPart, whose
	/// IndexNumber selects the requests.
	/// </summary>
	public static void GenerateObstacle(Transform parent)
	{
		if (!Instance.generationEnabled)
		{
			return;
		}
		
		//
		
		int index = parent.GetComponent<TerrainPart>().IndexNumber;

		if (index < Instance.startAtPart)
		{
			return;
		}
		
		//

		
		List<ObstacleRequest> reqs = GetObstacleRequest(index);
		//for all of the requests for this index...
		foreach (var request in reqs)
		{
			// Powerup requests are skipped while the person already has a powerup.
			if (Obstacle.IsPowerUpType(request.Type) && PersonController.Instance.IsPowerUp())
			{
				continue;
			}

			Obstacle obstacle = GetObstacle(request.Type);
			
			
			// Takes an instance from ObjectsPool and parents it to the part, which is how
			// UpdatedDestroyedObstacles later tells when it has left.
			Obstacle obst = ObjectsPool.Push(obstacle.transform).GetComponent<Obstacle>();

			//
			
			obst.transform.parent = parent;
			
			//
			
			obst.Height = request.Height;
			obst.Stripe = request.Stripe;
			
			//
			
			obst.FreeStripes = request.FreeStripes;
			
			//
			
			obst.InitObstacle(request.InitObj);
			// Recorded so that Update, ReinitBottles and HideCurrentObstacles can reach it.
			Instance.generatedObstacles.Add(obst);
			Instance.obstaclesGenerated++;
                
			if (Obstacle.IsPowerUpType(obst.Type))
			{
			}
		}
	}
	#endregion

	#region INFO

	#region DEBUG

	void OnGUI()
	{
		if (Debug.isDebugBuild)
		{
		}
	}

	#endregion

	#endregion
}
