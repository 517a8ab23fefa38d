/*
 * Scrolls road segments toward the camera and moves each one back to the front when it leaves a
 * trigger named RoadsBoundary, with behaviour chosen by the GameObject's tag. Segments tagged
 * RoadSetUp1, RoadSetUp2 and RoadSetUp3 leapfrog ahead of their road reference, RoadSetUp3 also
 * times and spawns a crossing prefab, and Crossing clones destroy themselves once passed. Shared
 * timers and flags live in GameController statics, while the RoadSetUp1 instance's crossingRoad
 * field marks a pending crossing so its next recycle leaves room for it. Side-track materials
 * follow GameController.isCrossingInScene on each recycle.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class RoadScrolling : MonoBehaviour
{
#pragma warning disable 0649
    public Texture aTexture;
    public GameObject[] sideTrack;
    Material thisMaterial;
    public Material trackMaterial;

    public GameObject road;
    public GameObject crossingRoad;
    public GameObject crossing;
    public GameObject roadSetUp1;
    /// <summary>
    /// X extent of the RoadSetUp1 collider, added to the recycle offset when a crossing sits ahead.
    /// </summary>
    private float crossingWidth;
    private Collider boxCollider;
    private Collider roadBoxCollider;
    // Use this for initialization
    void Start()
    {
        if (this.gameObject.tag == "RoadSetUp1")
        {
            // The starting side-track material is cached so it can be restored once no crossing is
            // in the scene.
            thisMaterial = sideTrack[0].GetComponent<Renderer>().material;
            crossingWidth = this.gameObject.GetComponent<Collider>().bounds.size.x;
            // Gives the crossing prefab's RoadScrolling the same road reference, so clones made
            // from it inherit it.
            crossing.GetComponent<RoadScrolling>().road = road;
        }

        // Cleared on every instance, so each spawned Crossing clone starts with no pending mark.
        crossingRoad = null;
        // Each instance resets the shared wait to 20 seconds in its Start, including every
        // Crossing clone as it spawns.
        GameController.crossingWaitTime = 20f;
        boxCollider = GetComponent<Collider>();
        roadBoxCollider = road.GetComponent<Collider>();

        if (this.gameObject.tag == "RoadSetUp2")
        {
            thisMaterial = sideTrack[0].GetComponent<Renderer>().material;
        }
        if (this.gameObject.tag == "RoadSetUp3")
        {
            thisMaterial = sideTrack[0].GetComponent<Renderer>().material;
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!GameController.isPaused)
        {
            // Moves along -z by current_speed units each frame while not paused.
            transform.position -= new Vector3(0, 0, MyCarController.current_speed);
        }

        if (this.gameObject.tag == "RoadSetUp3")
        {
            // Only the RoadSetUp3 instance advances the shared crossing timer, once per frame.
            GameController.crossingCurrentTimeDuration += Time.deltaTime;
        }
      
        if (this.gameObject.tag == "Crossing")
        {
            // A Crossing is removed once it is further behind z = 0 than its own depth, e.g. with
            // depth 30 it goes past z = -30.
            if (this.gameObject.transform.position.z < -boxCollider.bounds.size.z)
                Destroy(this.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // With a crossing pending, RoadSetUp1 jumps past the road's far end plus crossingWidth,
        // less 4, leaving a gap for the crossing, then clears the mark.
        if (this.gameObject.tag == "RoadSetUp1" && other.gameObject.name == "RoadsBoundary" && crossingRoad != null)
        {
            // Side tracks take trackMaterial while a crossing is in the scene and the cached
            // material otherwise.
            if (GameController.isCrossingInScene)
            {
                foreach (GameObject item in sideTrack)
                {
                    item.GetComponent<Renderer>().material = trackMaterial;
                }
            }
            if (!GameController.isCrossingInScene)
            {
                foreach (GameObject item in sideTrack)
                {
                    item.GetComponent<Renderer>().material = thisMaterial;
                }
            }
            this.gameObject.transform.position = new Vector3(road.transform.position.x, road.transform.position.y, road.transform.position.z + roadBoxCollider.bounds.size.z + crossingWidth - 4);
            crossingRoad = null;
        }
        else if (this.gameObject.tag == "RoadSetUp1" && other.gameObject.name == "RoadsBoundary" && crossingRoad == null)
        {
            // Without a pending crossing it is placed just past the road segment, overlapping it
            // by 5 units.
            this.gameObject.transform.position = new Vector3(road.transform.position.x, road.transform.position.y, road.transform.position.z + roadBoxCollider.bounds.size.z - 5);
        }
        if (this.gameObject.tag == "RoadSetUp2" && other.gameObject.name == "RoadsBoundary")
        {
            if (GameController.isCrossingInScene)
            {
                foreach (GameObject item in sideTrack)
                {
                    item.GetComponent<Renderer>().material = trackMaterial;
                }
            }
            if (!GameController.isCrossingInScene)
            {
                foreach (GameObject item in sideTrack)
                {
                    item.GetComponent<Renderer>().material = thisMaterial;
                }
            }
            this.gameObject.transform.position = new Vector3(road.transform.position.x, road.transform.position.y, road.transform.position.z + roadBoxCollider.bounds.size.z - 5);
            // This second assignment replaces the first, pinning y to 0.05.
            this.gameObject.transform.position = new Vector3(road.transform.position.x, 0.05f, road.transform.position.z + roadBoxCollider.bounds.size.z - 5);
        }
        if (this.gameObject.tag == "RoadSetUp3" && other.gameObject.name == "RoadsBoundary")
        {
            if (GameController.isCrossingInScene)
            {
                foreach (GameObject item in sideTrack)
                {
                    item.GetComponent<Renderer>().material = trackMaterial;
                }
            }
            if (!GameController.isCrossingInScene)
            {
                foreach (GameObject item in sideTrack)
                {
                    item.GetComponent<Renderer>().material = thisMaterial;
                }
            }
            this.gameObject.transform.position = new Vector3(road.transform.position.x, road.transform.position.y, road.transform.position.z+roadBoxCollider.bounds.size.z-5);
            // Spawns only when the car allows it, no crossing is pending on RoadSetUp1, and the
            // timer has passed the wait, e.g. 21 s elapsed against a 20 s wait.
            if (MyCarController.isInstantiateCrossing && roadSetUp1.GetComponent<RoadScrolling>().crossingRoad == null && GameController.crossingWaitTime < GameController.crossingCurrentTimeDuration)
            {
                // Places the crossing ahead of this segment's centre by half its width plus half
                // its depth, less 2, keeping the prefab's own y.
                Vector3 crossingPos = new Vector3(transform.position.x, crossing.transform.position.y, transform.position.z + boxCollider.bounds.size.x / 2 + boxCollider.bounds.size.z / 2-2);
                Instantiate(crossing, crossingPos, Quaternion.Euler(0, transform.eulerAngles.y, 0));
                // The prefab reference, not the clone, is stored as the pending mark that
                // RoadSetUp1's next recycle reads.
                roadSetUp1.GetComponent<RoadScrolling>().crossingRoad = crossing;
                GameController.isInstantiateCrossingVehicles = true;
                GameController.crossingCurrentTimeDuration = 0f;
                // The flag is toggled rather than set, so it flips on every spawn.
                GameController.isCrossingInScene = !GameController.isCrossingInScene;
            }
        }
        if (this.gameObject.tag == "Crossing" && other.gameObject.name == "RoadsBoundary")
        {
            // The int overload of Random.Range excludes the upper bound, so the next wait is 15 to
            // 19 seconds.
            GameController.crossingWaitTime = Random.Range(15, 20);
            GameController.crossingCurrentTimeDuration = 0f;
            Destroy(this.gameObject);
            crossingRoad = null;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        
    }
}
