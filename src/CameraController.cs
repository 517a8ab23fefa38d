/*
 * Keeps the camera a fixed z distance from the car tagged PlayerCar and drives the car's sounds,
 * crash handling and respawn on every frame. Start records that distance in the static offset and
 * caches the car's renderers and AudioSource. LateUpdate then reads the static flags of
 * GameController and MyCarController to choose between following the car, playing the crash and
 * then ending the level or respawning, and ending a timed run. After a respawn, OnAndOffRenderer
 * and WaitForSeconds share totalTime and count_blinks to toggle the car's renderers at a fixed
 * interval.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    private GameObject car;
    public GameObject transparentPlane;
    public static float offset;
    private float t;
    private Renderer[] rs;
    private bool isStartBlinking;
    private bool isCarStarted;
    private AudioSource carAudioSrc;

    private int count_blinks;
    private float totalTime;

    void Awake() {
        this.GetComponent<AudioSource>().clip = Resources.Load("sounds/enginestart", typeof(AudioClip)) as AudioClip;
        this.GetComponent<AudioSource>().volume = 1;

        if (PlayerPrefs.GetInt("SoundCount") == 1) {
            this.GetComponent<AudioSource>().Play();
        }
    }

    // Use this for initialization
    void Start () {
        car = GameObject.FindGameObjectWithTag("PlayerCar");
        // Camera z minus car z, so the camera can later be placed at car z + offset and the car at
        // camera z - offset.
        offset = this.gameObject.GetComponent<Transform>().position.z - car.transform.position.z;

        // Cached once, so the blink and re-enable loops act on the renderers the car had at Start.
        rs = car.GetComponentsInChildren<Renderer>();
        transparentPlane.SetActive(false);

        DontDestroy.audioS.clip = Resources.Load("sounds/gameplaymusic", typeof(AudioClip)) as AudioClip;

        if (PlayerPrefs.GetInt("MusicCount") == 1) {
            DontDestroy.PlayBGMusic();
        }
        DontDestroy.audioS.volume = 0.5f;

        isCarStarted = false;

        carAudioSrc = car.GetComponent<AudioSource>();

        t = 0f;
    }

    // Update is called once per frame
    void Update () {
    }

    void LateUpdate() {
        if (GameController.isLevelFailed && GameController.isTimeTrial) {
            carAudioSrc.Stop();
        }

        if (!MyCarController.isDestroyPlayerCar && !GameController.isLevelFailed) {
            // Runs once after the start clip ends: loop is set to true even when sound is off, so
            // this swap to the engine clip is never repeated.
            if (!carAudioSrc.loop && !carAudioSrc.isPlaying) {
                carAudioSrc.clip = Resources.Load("sounds/engine", typeof(AudioClip)) as AudioClip;

                if (PlayerPrefs.GetInt("SoundCount") == 1) {
                    carAudioSrc.Play();
                }

                carAudioSrc.loop = true;
            }

            // Stops the car from falling to or behind the camera's z by putting it back at the
            // recorded distance.
            if (car.transform.position.z <= transform.position.z) {
                car.transform.position = new Vector3(car.transform.position.x,
                                            car.transform.position.y,
                                            transform.position.z - offset);
            }

            Vector3 v = new Vector3(transform.position.x, transform.position.y, car.transform.position.z + offset);
            this.GetComponent<Transform>().position = v;


            // Six toggles end with each renderer back in the state it had before the blinking
            // began; isStartBlinking is never cleared, so count_blinks alone ends the blinking.
            if (isStartBlinking && count_blinks < 6) {
                OnAndOffRenderer();
            }
            else {
                // Only the first renderer is checked as a sign that blinking left the car hidden;
                // the two tyre print renderers are left off.
                if (!rs[0].enabled) {
                    foreach (Renderer r in rs) {
                        if (r.transform.name != "tyres_print_right" && r.transform.name != "tyres_print") {
                            r.enabled = true;
                        }
                    }
                }
            }
        }
        else if(MyCarController.isDestroyPlayerCar) {
            if (carAudioSrc.loop) {
                carAudioSrc.loop = false;
            }
            
            // t is zero only on the first destroyed frame, so the crash clip is loaded and played
            // once.
            if (t == 0f) {
                carAudioSrc.clip = Resources.Load("sounds/Crash", typeof(AudioClip)) as AudioClip;
                carAudioSrc.volume = 1;

                if (PlayerPrefs.GetInt("SoundCount") == 1) {
                    if (car.activeInHierarchy) {
                            carAudioSrc.Play();
                    }
                }
            }

            t += Time.deltaTime;

            if (!GameController.isFreeTrial && !GameController.isTimeTrial && !GameController.isLevelFailed) {
                GameController.isLevelFailed = true;
            }
        }
        
        if (MyCarController.isDestroyPlayerCar) {
            // Waits until the car is more than four collider depths behind the camera and at least
            // 2.5 seconds have passed since the crash.
            if (car.transform.position.z < (transform.position.z - (car.GetComponent<Collider>().bounds.size.z * 4)) && t >= 2.5f && car.activeInHierarchy) {
                t = 0f;
                // Without isFreeTrial or isTimeTrial, a crash ends the level; otherwise the car
                // respawns and blinks.
                if (!GameController.isFreeTrial && !GameController.isTimeTrial) {
                    transparentPlane.SetActive(true);
                    GameController.isLevelFailed = true;
                    GameController.isPaused = true;
                    GameController.isTouchEnable = false;
                    carAudioSrc.Stop();
                    car.SetActive(false);
                }
                else if (car.activeInHierarchy && !GameController.isLevelFailed){
                    transparentPlane.SetActive(false);

                    MyCarController.isDestroyPlayerCar = false;
                    car.transform.position = new Vector3(car.transform.position.x,
                                                         car.transform.position.y,
                                                         Mathf.Lerp(transform.position.z, transform.position.z - offset, 1.0f));

                    isStartBlinking = true;
                    count_blinks = 0;
                }
            }
        }

        // Checking the plane makes this run only once, on the first frame after isTimeUp is set.
        if (GameController.isTimeTrial && GameController.isTimeUp && !transparentPlane.activeInHierarchy) {
            transparentPlane.SetActive(true);
            GameController.isLevelFailed = true;
            GameController.isPaused = true;
            GameController.isTouchEnable = false;

            carAudioSrc.Stop();
        }
    }

    private void OnAndOffRenderer() {
        if (rs.Length > 0 && WaitForSeconds(0.15f)) {
            foreach (Renderer r in rs) {
                if (r != null) {
                    r.enabled = !r.enabled;
                }
            }

            count_blinks += 1;
        }
    }

    /// <summary>
    /// Adds the frame time to totalTime and returns true once it reaches the wait, then starts
    /// again from zero, dropping any time left over.
    /// </summary>
    private bool WaitForSeconds(float waitingTimeInSeconds) {
        totalTime += Time.deltaTime;

        if (totalTime >= waitingTimeInSeconds) {
            totalTime = 0f;

            return true;
        }
        else {
            return false;
        }
    }
}
