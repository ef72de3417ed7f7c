/*
 * Handles the player car's triggers, collisions and fuel use, each gated on GameManager's pause,
 * levelComplete and gameOver flags. Entering or leaving a trigger toggles fuel-station refilling
 * and slides the GarageScreen object in or out, and touching anything tagged gameover ends the
 * game. Update adds up distance driven, and each time it passes playScript.fuelCheck,
 * EnergyDeficiency takes 0.1 off the FuelBar clip height, which serves as the fuel store. Hurdle
 * and traffic hits drain stamina with a three-second cooldown and redraw the passengers' mood bar.
 */
using static play;
using UnityEngine;
using UnityEngine.EventSystems;

public class CollisionScript : MonoBehaviour
{
    /// <summary>
    /// Cooldown flag for hurdle and traffic hits; it is set on a hit and cleared by FalseIkVari
    /// three seconds later, so one crash is counted only once.
    /// </summary>
    private bool ikVari;
    /// <summary>
    /// Blocks distance accumulation in Update while EnergyDeficiency runs.
    /// </summary>
    private bool notAdd;
    /// <summary>
    /// Keeps the garage screen from sliding in again until the car has left the Garage trigger.
    /// </summary>
    private bool once;
    public Texture dirty;
    public Texture washed;
    private float dist;
    private float fuel;
    /// <summary>
    /// Passenger stamina runs from 1 down to 0, and each hurdle or traffic hit takes 0.15.
    /// </summary>
    private float stamina = 1f;

    private void Start()
    {
        once = false;
        ikVari = false;
        notAdd = false;
        dist = 0f;
        stamina = 1f;
        fuel = 1f;
    }

    private void OnTriggerEnter(Collider other)
    {
        // The outer test is true in every case except a running game touching a gameover trigger,
        // which falls through to end the game below.
        if (GameManager.Instance.pause ||
            GameManager.Instance.levelComplete ||
            GameManager.Instance.gameOver ||
            other.gameObject.tag != "gameover")
        {
            // A Finish trigger marks its checkDistance component as having had all points hit.
            if (!GameManager.Instance.pause &&
                   !GameManager.Instance.levelComplete &&
                   !GameManager.Instance.gameOver &&
                   other.gameObject.tag == "Finish") other.GetComponent<checkDistance>().hitAllPoints = true;

            else
                {
                    if (!GameManager.Instance.pause &&
                   !GameManager.Instance.levelComplete &&
                   !GameManager.Instance.gameOver)
                    {
                        // At a fuel station this starts the refill check and stores the parent
                        // station object in playScript, then returns so the garage test is
                        // skipped.
                        if (other.gameObject.tag == "PetrolFill1" || other.gameObject.tag == "PetrolFill2")
                        {
                            other.gameObject.GetComponent<FuelRefilling>().checkDistNow = true;
                            playScript.petrolAnim = other.transform.parent.gameObject;
                            return;
                        }
                    }
                    // Entering the garage slides GarageScreen to local y 1 over one second, and
                    // the once flag stops repeat slides while the car stays inside.
                    if (!once &&
                           !GameManager.Instance.pause &&
                           !GameManager.Instance.levelComplete &&
                           !GameManager.Instance.gameOver &&
                           other.gameObject.tag == "Garage")
                    {
                        once = true;
                        iTween.MoveTo(GameObject.Find("GarageScreen"), iTween.Hash(
                        "y", 1f,
                        "time", 1.0f,
                        "islocal", true,

                        "easetype", iTween.EaseType.linear
                        ));
                    }
                }


            return;
        }

        // Reached only when a gameover trigger is touched while the game is running.
        GameManager.Instance.gameOver = true;
        playScript.GameOver();
    }

    private void OnTriggerExit(Collider other)
    {
        if (!GameManager.Instance.pause &&
            !GameManager.Instance.levelComplete &&
            !GameManager.Instance.gameOver)
        {
            // Leaving a fuel station stops its distance check and resets its once flag, so the
            // next visit can refill again.
            if (other.gameObject.tag == "PetrolFill1" || other.gameObject.tag == "PetrolFill2")
            {
                other.gameObject.GetComponent<FuelRefilling>().checkDistNow = false;
                other.gameObject.GetComponent<FuelRefilling>().once = false;
            }
        }
        // Leaving the garage slides the screen back up to local y 4 and allows the next entry to
        // show it again.
        if (!GameManager.Instance.pause &&
            !GameManager.Instance.levelComplete &&
            !GameManager.Instance.gameOver &&
            other.gameObject.tag == "Garage")
        {
            iTween.MoveTo(GameObject.Find("GarageScreen"), iTween.Hash(
            "y", 4f,
            "time", 1.0f,
            "islocal", true,

            "easetype", iTween.EaseType.linear
            ));
            once = false;
        }
    }

    private void FalseIkVari()
    {
        ikVari = false;
    }

    private void KinematicTrue()
    {
        // Freezes the car's physics by making its Rigidbody kinematic.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
    }

    private void Update()
    {
        // Distance grows only while the car controller allows control; for example, speed 20 over
        // a 0.02 s frame adds 0.4.
        if (!notAdd)
            if (GetComponent<RCC_CarControllerV3>().canControl) dist += gameObject.GetComponent<RCC_CarControllerV3>().speed * Time.deltaTime;
        // Each time dist passes the threshold, one fuel step is spent and dist restarts from 0.
        if (dist > playScript.fuelCheck)
        {
            notAdd = true;
            EnergyDeficiency();
        }
    }

    private void EnergyDeficiency()
    {
        dist = 0f;
        // The fuel level lives in the bar's ClipRect height, with 1 meaning full, so reading and
        // writing that rectangle is how fuel is stored.
        fuel = GameObject.Find("FuelBar").transform.Find("Filling").GetComponent<tk2dClippedSprite>().ClipRect
            .height;
        fuel -= 0.1f;
        GameObject.Find("FuelBar").transform.Find("Filling").GetComponent<tk2dClippedSprite>().ClipRect =
            new Rect(0f, 0f, 1f, fuel);
        // The low-fuel popup shows only for heights strictly between 0.1 and 0.5. For example, 0.6
        // drops to 0.5 with no warning, the next step to 0.4 shows it, and FalseLowFuel hides it 3
        // seconds later.
        if (GameObject.Find("FuelBar").transform.Find("Filling").GetComponent<tk2dClippedSprite>()
                .ClipRect.height > 0.1f)
            if (GameObject.Find("FuelBar").transform.Find("Filling").GetComponent<tk2dClippedSprite>()
                    .ClipRect.height < 0.5f)
            {
                iTween.ScaleTo(GameObject.Find("LowFuel"), iTween.Hash(
                    "x", 1f,
                    "y", 1f,
                    "z", 1f,

                    "time", 0.5f,
                    "islocal", true,

                    "easetype", iTween.EaseType.linear
                ));
                Invoke(nameof(FalseLowFuel), 3f);
            }

        // An empty tank ends the game through playScript.OutOfFuel rather than GameOver.
        if (fuel <= 0f)
        {
            fuel = 0f;
            GameManager.Instance.gameOver = true;
            playScript.OutOfFuel();
        }

        notAdd = false;
    }

    private void FalseLowFuel()
    {
        iTween.ScaleTo(GameObject.Find("LowFuel"), iTween.Hash(
            "x", 0f,
            "y", 0f,
            "z", 0f,

            "time", 0.2f,
            "islocal", true,

            "easetype", iTween.EaseType.linear
        ));
    }

    private void OnCollisionEnter(Collision c)
    {
        // Solid bodies tagged gameover end the game the same way the gameover trigger does.
        if (!GameManager.Instance.pause &&
            !GameManager.Instance.levelComplete &&
            !GameManager.Instance.gameOver &&
            c.gameObject.tag == "gameover")

        {
            GameManager.Instance.gameOver = true;
            playScript.GameOver();
        }
        else
            if (!ikVari &&
            !GameManager.Instance.pause &&
            !GameManager.Instance.levelComplete &&
            !GameManager.Instance.gameOver)
        {
            if (c.gameObject.tag == "hurdle" || c.gameObject.tag == "TrafficCar")
            {
                // Starts the three-second window during which further hits are ignored.
                ikVari = true;
                Invoke(nameof(FalseIkVari), 3f);
                stamina -= 0.15f;

                // Starting from 1, six hits leave 0.1, and the seventh goes below zero, is clamped
                // to 0 and calls GameOver.
                if (stamina <= 0f)
                {
                    stamina = 0f;
                    playScript.GameOver();
                }

                // The mood bar's width follows stamina, so this ClipRect shrinks sideways while
                // the fuel bar shrinks vertically.
                GameObject.Find("pause_button").transform.Find("PassengersMood").transform.Find("Filling")
                   .GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0f, stamina, 1f);
            }
        }
    }
}
