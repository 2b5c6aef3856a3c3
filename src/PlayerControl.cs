/*
 * Drives one player's ship in a two-player shooter: it reads that player's input axes, moves and
 * animates the ship, fires missiles, drags a shared "Chargement" object, and reacts to hits and
 * item pickups. Awake picks the input axis names from PlayerPrefs and pulls the character, ship,
 * missile prefabs and HUD sprites from the GetCharacter component for slot 1 or 2. Start depends
 * on Awake having already set Peluche and Vaisseau, because it assigns their animator controllers.
 * Each frame, Update moves the ship, pushes the two players apart when they get too close, chooses
 * the missile prefab from the Simple/Double/Triple flags, fires, and drags Chargement. Trigger
 * contacts start the damage or power-up coroutines and add to score totals stored in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


public class PlayerControl : MonoBehaviour
{

    [Header("Touche")]
    public string Player;
    /// <summary>
    /// Input axis and button names, one set per control scheme; Awake copies one set into Hori,
    /// Fire and Drag, which are then passed to Input.GetAxis and Input.GetButton.
    /// </summary>
    public string KeyBoardHori;
    public string KeyBoardFire;
    public string KeyBoardDrag;
    public string KeyBoardHoriEN;
    public string KeyBoardFireEN;
    [Space]
    public string UniversalControllerHori;
    public string UniversalControllerDrag;
    public string UniversalControllerFire;
    [Space]
    public string ControllerHori;
    public string ControllerFire;
    public string ControllerDrag;
    /// <summary>
    /// The axis and button names chosen in Awake; Update reads input only through these three
    /// fields.
    /// </summary>
    private string Hori;
    private string Fire;
    private string Drag;
    /// <summary>
    /// The slot checked in Awake for the player 2 override; it is fixed to "p1".
    /// </summary>
    string OtherPlayer = "p1";


    [Header("Visuals")]
    public GameObject Visuals;
    public bool ItsPlayer1;
    Peluches Peluche;
    Vaisseaux Vaisseau;
    public Animator SkinAnimator;
    Animator ShipAnimator;
    [Space] public Image HUDAvatar;
    Sprite Avatar;
    Sprite AvatarCry;
    public Image HUDEtatVaisseau;
    public Sprite HUDVaisseau;
    public Sprite HUDVaisseauCassé;
    public GameObject HUDBouclier;
    public GameObject HUDTimerInventaire;
    public GameObject HUDSimpleTir;
    public GameObject HUDDoubleTir;
    public GameObject HUDTripleTir;



    [Header("Déplacement")]
    public bool CanMove = true;
    public KeyCode DéplacementGauche;
    public KeyCode DéplacementDroite;
    public float Speed = 15f;
    public bool BouclierPlayer;
    /// <summary>
    /// Half-extents of the play area: x bounds the ship's position in Update, and y only sizes the
    /// gizmo box.
    /// </summary>
    public Vector2 PlayingLimits;
    Vector3 MaPosition;
    [Space]
    public Transform Player1;
    public Transform Player2;
    /// <summary>
    /// Player2 x minus Player1 x, recomputed every frame; below EcartementMin the ships are pushed
    /// apart.
    /// </summary>
    public float PlayerDistance;
    public float EcartementMin = 1.15f;

    Rigidbody2D rb2d;
    PolygonCollider2D PolCol2D;


    [Header("Effect")]
    public GameObject DamagedEffect;
    public GameObject FlyingEffect;
    public GameObject BreakSmoke;
    public GameObject ParticuleItemCollect;

    //Tir

    [Header("Tir")]
    public bool CanShoot = true;
    bool CanBeShoot = true;
    public string TagMissileName;
    public KeyCode Tirer;
    public bool SimpleMissile = true;
    private GameObject Missile;
    private GameObject MissileSimple;
    private GameObject MissileDouble;
    private bool DoubleMissile = false;
    private GameObject MissileTriple;
    private bool TripleMissile = false;

    /// <summary>
    /// Minimum gap in seconds between shots; MyTime counts up from the last shot and must exceed
    /// this before the next one fires.
    /// </summary>
    private float Nextfire =0.3f;
    private float MyTime = 0.0f;
    public GameObject missileContainer;
    Vector3 MissilePosition;
    public AudioSource TirAudioSource;
    
    
    
    [Header("Chargement")]
    public KeyCode RapprocherCharge;
    public GameObject Chargement;
    Vector3 ChargementPosition;
    public float SpeedChargement = 10f;
    public bool CanDrag = true;
    public float DirectionDéplacement;
    /// <summary>
    /// Half-width of the range Chargement may be dragged in, before it is also kept between the two
    /// players.
    /// </summary>
    public float ChargeLimit;
    
    
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        // The box is centred at x 0 and the ship's current y, and is twice PlayingLimits in size,
        // so it shows the x range that Update clamps to.
        Gizmos.DrawWireCube(new Vector2(0f,transform.position.y), new Vector3(PlayingLimits.x * 2f, PlayingLimits.y * 2f,1f));
    }
    void Awake()
    {
        // A stored value of 0 means keyboard and 1 means controller; keyboard axes then depend on
        // "Langage", where 0 picks the EN variants and any other value picks the French ones.
        if (PlayerPrefs.GetInt("Commande " + Player) == 0) // CLAVIER
        {
            if (PlayerPrefs.GetInt("Langage") == 0) // ENGLISH
            {
                Hori = KeyBoardHoriEN;
                Fire = KeyBoardFireEN;
                
            }
            else if (PlayerPrefs.GetInt("Langage") != 0) // FRENCH
            {
                Hori = KeyBoardHori;
                Fire = KeyBoardFire;
                
            }
            Drag = KeyBoardDrag;
        }
        if (PlayerPrefs.GetInt("Commande " + Player) == 1) // MANETTE
        {
            Hori = ControllerHori;
            Fire = ControllerFire;
            Drag = ControllerDrag;
        }
        
        //Curseur
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        

        if (ItsPlayer1)
        {
            // Slot 1 and slot 2 read the same data from different GetCharacter fields, and all
            // shot HUD icons are tinted with that ship's colour.
            Peluche = Visuals.GetComponent<GetCharacter>().PelucheP1;
            Vaisseau = Visuals.GetComponent<GetCharacter>().VaisseauxP1;
            
            MissileSimple = Visuals.GetComponent<GetCharacter>().VaisseauxP1.MissilePrefabSimple;
            MissileDouble = Visuals.GetComponent<GetCharacter>().VaisseauxP1.MissilePrefabDouble;
            MissileTriple = Visuals.GetComponent<GetCharacter>().VaisseauxP1.MissilePrefabTriple;

            Avatar = Visuals.GetComponent<GetCharacter>().PelucheP1.AvatarHUD;
            AvatarCry = Visuals.GetComponent<GetCharacter>().PelucheP1.AvatarHUDCry;

            
            
            HUDEtatVaisseau.color = Visuals.GetComponent<GetCharacter>().VaisseauxP1.ShipColor;
            HUDSimpleTir.GetComponent<Image>().color = Visuals.GetComponent<GetCharacter>().VaisseauxP1.ShipColor;
            HUDDoubleTir.GetComponent<Image>().color = Visuals.GetComponent<GetCharacter>().VaisseauxP1.ShipColor;
            HUDTripleTir.GetComponent<Image>().color = Visuals.GetComponent<GetCharacter>().VaisseauxP1.ShipColor;
        }
        else
        {
            Peluche = Visuals.GetComponent<GetCharacter>().PelucheP2;
            Vaisseau = Visuals.GetComponent<GetCharacter>().VaisseauxP2;
            
            MissileSimple = Visuals.GetComponent<GetCharacter>().VaisseauxP2.MissilePrefabSimple;
            MissileDouble = Visuals.GetComponent<GetCharacter>().VaisseauxP2.MissilePrefabDouble;
            MissileTriple = Visuals.GetComponent<GetCharacter>().VaisseauxP2.MissilePrefabTriple;
            

            Avatar = Visuals.GetComponent<GetCharacter>().PelucheP2.AvatarHUD;
            AvatarCry = Visuals.GetComponent<GetCharacter>().PelucheP2.AvatarHUDCry;
            
           
            HUDEtatVaisseau.color = Visuals.GetComponent<GetCharacter>().VaisseauxP2.ShipColor;
            HUDSimpleTir.GetComponent<Image>().color = Visuals.GetComponent<GetCharacter>().VaisseauxP2.ShipColor;
            HUDDoubleTir.GetComponent<Image>().color = Visuals.GetComponent<GetCharacter>().VaisseauxP2.ShipColor;
            HUDTripleTir.GetComponent<Image>().color = Visuals.GetComponent<GetCharacter>().VaisseauxP2.ShipColor;

            // On player 2, if this player uses a controller while "p1" uses the keyboard, the
            // universal controller axes replace those chosen above.
            if (PlayerPrefs.GetInt("Commande " + Player) == 1 && PlayerPrefs.GetInt("Commande " + OtherPlayer) == 0)
            {
                Hori = UniversalControllerHori;
                Drag = UniversalControllerDrag;
                Fire = UniversalControllerFire;
            }
        }
        HUDAvatar.sprite = Avatar;
        HUDEtatVaisseau.sprite = HUDVaisseau;
        
        // Starts each scene on the single-shot prefab; Update's missile selection relies on this
        // flag.
        SimpleMissile = true;
    }

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        PolCol2D = GetComponent<PolygonCollider2D>();
        ShipAnimator = GetComponent<Animator>();

        
        // Peluche and Vaisseau are set in Awake, which Unity runs before Start on the same object.
        SkinAnimator.runtimeAnimatorController = Peluche.MoveAnimation;
        ShipAnimator.runtimeAnimatorController = Vaisseau.ShipMovement;
    }


    void Update()
    {
        // Computed on both player objects from the shared Player1 and Player2 references, so both
        // see the same value.
        PlayerDistance = Player2.transform.position.x - Player1.transform.position.x;

        if (CanMove == true)
        {
            // GetAxis gives a value from -1 to 1; for example 1 × Speed 15 × deltaTime 0.02 moves
            // the ship 0.3 units this frame.
            float Direction = Input.GetAxis(Hori);

            if (Direction == 0)
            {
                FlyingEffect.transform.position = new Vector2(transform.position.x + 0.025f, transform.position.y - 0.8f);
            }

            // Idle is set first and then cleared by whichever direction branch applies, so every
            // animator bool ends the frame consistent with Direction.
            ShipAnimator.SetBool("Idle", true);
            SkinAnimator.SetBool("Idle", true);
            if (Direction < 0)
            {
                FlyingEffect.transform.position = new Vector2(transform.position.x - 0.15f, transform.position.y - 0.8f);

                ShipAnimator.SetBool("Idle", false);
                SkinAnimator.SetBool("Idle", false);
                ShipAnimator.SetBool("MoveLeft", true);
                SkinAnimator.SetBool("MoveLeft", true);
            }
            else
            {
                ShipAnimator.SetBool("MoveLeft", false);
                SkinAnimator.SetBool("MoveLeft", false);
            }
            if (Direction > 0)
            {
                FlyingEffect.transform.position = new Vector2(transform.position.x + 0.15f, transform.position.y - 0.8f);

                ShipAnimator.SetBool("Idle", false);
                SkinAnimator.SetBool("Idle", false);
                ShipAnimator.SetBool("MoveRight", true);
                SkinAnimator.SetBool("MoveRight", true);
            }
            else
            {
                ShipAnimator.SetBool("MoveRight", false);
                SkinAnimator.SetBool("MoveRight", false);
            }

            Vector3 Direction2 = new Vector3(Direction, 0f, 0f);

            Direction2 *= Speed * Time.deltaTime;

            MaPosition = transform.position;
            MaPosition += Direction2;
            // Only x is clamped to ±PlayingLimits.x; y is never changed by input.
            MaPosition.x = Mathf.Clamp(MaPosition.x, -PlayingLimits.x, PlayingLimits.x);

            transform.position = MaPosition;

        }

        // Runs even while CanMove is false and is not clamped to PlayingLimits; the sign of
        // DirectionDéplacement decides which way this ship is pushed, at the same Speed as normal
        // movement.
        if (PlayerDistance < EcartementMin)
        {
            Vector3 Ecart = new Vector3(DirectionDéplacement, 0f, 0f);
            Ecart *= Speed * Time.deltaTime;
            MaPosition = transform.position;
            MaPosition += Ecart;
            transform.position = MaPosition;
        }


        //Tir
        MyTime += Time.deltaTime;
        // The blocks run in order, so a true SimpleMissile clears the other two flags first, and
        // if Double and Triple were both set, Triple wins because its block runs last.
        if (SimpleMissile) //SIMPLE MISSILE
        {
            HUDSimpleTir.SetActive(true);
            HUDDoubleTir.SetActive(false);
            HUDTripleTir.SetActive(false);
            
            DoubleMissile = false;
            TripleMissile = false;
            Missile = MissileSimple;
        }
        if (DoubleMissile) //MissileDouble
        {
            HUDSimpleTir.SetActive(false);
            HUDDoubleTir.SetActive(true);
            HUDTripleTir.SetActive(false);
            
            Missile = MissileDouble;
        }
        if (TripleMissile) //MissileTriple
        {
            HUDSimpleTir.SetActive(false);
            HUDDoubleTir.SetActive(false);
            HUDTripleTir.SetActive(true);
            
            Missile = MissileTriple;
        }


        if (CanShoot == true)
        {
            // Holding the button fires at most once every Nextfire seconds, since MyTime is reset
            // to zero on each shot.
            if (Input.GetButton(Fire) && MyTime > Nextfire)
            {
                MissilePosition = transform.position;
                MissilePosition.y += 0.65f;

                GameObject TirGafte = Instantiate(Missile, transform.position, Quaternion.identity);
                // The parent is set with worldPositionStays false, and the next line then sets the
                // world position directly, so the missile still spawns 0.65 above the ship
                // whatever the container's transform is.
                TirGafte.transform.SetParent(missileContainer.transform, false);

                TirGafte.transform.position = MissilePosition;
                // The tag comes from TagMissileName, letting other colliders tell whose missile
                // this is.
                TirGafte.tag = TagMissileName;
                TirAudioSource.Play();
                MyTime = 0.0f;
            }

        }

        // Drag input is read even when Chargement is null or dragging is disabled; it is only used
        // inside the block below.
        float DragDirection = Input.GetAxis(Drag);

        if (Chargement != null && CanDrag == true) 
        {

            if (ItsPlayer1) 
            {
                // Player 1 may only pull Chargement towards negative x and player 2 only towards
                // positive x; the opposite direction adds zero but still reloads
                // ChargementPosition for the clamps below.
                if (DragDirection <= 0) 
                {
                    Vector3 DirectionChargement = new Vector3(DragDirection * 1, 0f, 0f);
                    DirectionChargement *= SpeedChargement * Time.deltaTime;

                    ChargementPosition = Chargement.transform.position;
                    ChargementPosition += DirectionChargement;
                }
                else 
                {
                    Vector3 DirectionChargement = new Vector3(0 * 1, 0f, 0f);
                    DirectionChargement *= SpeedChargement * Time.deltaTime;

                    ChargementPosition = Chargement.transform.position;
                    ChargementPosition += DirectionChargement;
                }
            }
            else 
            {
                if (DragDirection >= 0)
                {
                    Vector3 DirectionChargement = new Vector3(DragDirection * 1, 0f, 0f);
                    DirectionChargement *= SpeedChargement * Time.deltaTime;

                    ChargementPosition = Chargement.transform.position;
                    ChargementPosition += DirectionChargement;
                }
                else
                {
                    Vector3 DirectionChargement = new Vector3(0 * 1, 0f, 0f);
                    DirectionChargement *= SpeedChargement * Time.deltaTime;

                    ChargementPosition = Chargement.transform.position;
                    ChargementPosition += DirectionChargement;
                }
            }

            
            // Clamped twice: first to ±ChargeLimit, then between the two ships. For example, with
            // Player1 at -3 and a drag to -3.5, it snaps back to -3.
            ChargementPosition.x = Mathf.Clamp(ChargementPosition.x, -ChargeLimit, ChargeLimit);

            Chargement.transform.position = ChargementPosition;

            if(Chargement.transform.position.x < Player1.position.x)
            {
                Chargement.transform.position = new Vector2(Player1.position.x, Chargement.transform.position.y);
            }
            if (Chargement.transform.position.x > Player2.position.x)
            {
                Chargement.transform.position = new Vector2(Player2.position.x, Chargement.transform.position.y);
            }
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Hits count only while CanBeShoot and CanMove are true, so a ship that is damaged or
        // still invulnerable ignores them. The missile is destroyed even when the shield is up,
        // but the damage coroutine starts only without a shield.
        if (other.gameObject.tag == "Missile Enemy" && CanBeShoot == true && CanMove == true)
        {
            Destroy(Instantiate(DamagedEffect, other.transform.position, Quaternion.identity), 0.2f);
            Destroy(other.gameObject);

            if (BouclierPlayer == false)
            {
                StartCoroutine(TimeDamaged(3f));
            }
        }
        if (other.gameObject.tag == "Enemy" && CanBeShoot == true && CanMove == true)
        {
            // For a collision with an enemy body, the effect spawns midway between the two
            // objects.
            Destroy(Instantiate(DamagedEffect, (transform.position + other.transform.position)/2, Quaternion.identity), 0.2f);
            Destroy(other.gameObject);

            if (BouclierPlayer == false)
            {
                StartCoroutine(TimeDamaged(3f));
            }
        
        }
        if (other.gameObject.tag == "Item Double Shoot") // Double Missile
        {
            // Each pickup shows a 2-second particle effect, plays this object's AudioSource and
            // destroys the item before applying its effect.
            Destroy(Instantiate(ParticuleItemCollect, other.transform.position, Quaternion.identity).gameObject, 2f);
            gameObject.GetComponent<AudioSource>().Play();
            Destroy(other.gameObject);

            // The HUD timer length comes from the HUDInventaireTImer component on the matching
            // shot icon.
            StartCoroutine(TimerInventaireLunch(HUDDoubleTir.GetComponent<HUDInventaireTImer>().TimeForDisable));
            SimpleMissile = false;
            DoubleMissile = true;
            TripleMissile = false;
            
            if (ItsPlayer1)
            {
                // Each pickup adds the same amount to a running total and to a per-level total.
                // Double shot gives 150, triple 200, shield 100 and life 250.
                PlayerPrefs.SetInt("ScorePlayer1", PlayerPrefs.GetInt("ScorePlayer1") + 150);
                PlayerPrefs.SetInt("ScorePlayer1Level", PlayerPrefs.GetInt("ScorePlayer1Level") + 150);
            }
            if (!ItsPlayer1)
            {
                PlayerPrefs.SetInt("ScorePlayer2", PlayerPrefs.GetInt("ScorePlayer2") + 150);
                PlayerPrefs.SetInt("ScorePlayer2Level", PlayerPrefs.GetInt("ScorePlayer2Level") + 150);
            }
        }
        if(other.gameObject.tag == "Item Triple Shoot") // Triples Missiles
        {
            Destroy(Instantiate(ParticuleItemCollect, other.transform.position, Quaternion.identity).gameObject, 2f);
            gameObject.GetComponent<AudioSource>().Play();
            Destroy(other.gameObject);

            StartCoroutine(TimerInventaireLunch(HUDTripleTir.GetComponent<HUDInventaireTImer>().TimeForDisable));
            SimpleMissile = false;
            DoubleMissile = false;
            TripleMissile = true;

            if (ItsPlayer1)
            {
                PlayerPrefs.SetInt("ScorePlayer1", PlayerPrefs.GetInt("ScorePlayer1") + 200);
                PlayerPrefs.SetInt("ScorePlayer1Level", PlayerPrefs.GetInt("ScorePlayer1Level") + 200);
            }
            if (!ItsPlayer1)
            {
                PlayerPrefs.SetInt("ScorePlayer2", PlayerPrefs.GetInt("ScorePlayer2") + 200);
                PlayerPrefs.SetInt("ScorePlayer2Level", PlayerPrefs.GetInt("ScorePlayer2Level") + 200);
            }
        }
        if(other.gameObject.tag == "Item Shield") // Bouclier
        {
            Destroy(Instantiate(ParticuleItemCollect, other.transform.position, Quaternion.identity).gameObject, 2f);
            gameObject.GetComponent<AudioSource>().Play();
            Destroy(other.gameObject);

            BouclierPlayer = true;
            // Turning the shield icon off and on again makes its components' OnEnable run again,
            // even if it was already active.
            HUDBouclier.SetActive(false);
            HUDBouclier.SetActive(true);

            if (ItsPlayer1)
            {
                PlayerPrefs.SetInt("ScorePlayer1", PlayerPrefs.GetInt("ScorePlayer1") + 100);
                PlayerPrefs.SetInt("ScorePlayer1Level", PlayerPrefs.GetInt("ScorePlayer1Level") + 100);
            }
            if (!ItsPlayer1)
            {
                PlayerPrefs.SetInt("ScorePlayer2", PlayerPrefs.GetInt("ScorePlayer2") + 100);
                PlayerPrefs.SetInt("ScorePlayer2Level", PlayerPrefs.GetInt("ScorePlayer2Level") + 100);
            }
        }

        if (other.gameObject.tag == "Item Life") // Life ++
        {
            Destroy(Instantiate(ParticuleItemCollect, other.transform.position, Quaternion.identity).gameObject, 2f);
            gameObject.GetComponent<AudioSource>().Play();
            Destroy(other.gameObject);

            // The cap is checked against the "PlayersLife" pref, but the increment goes to the
            // Life component on Chargement.
            if (PlayerPrefs.GetInt("PlayersLife") < 3)
            {
                Chargement.GetComponent<Life>().PlayerLife++;
            }

            if (ItsPlayer1)
            {
                PlayerPrefs.SetInt("ScorePlayer1", PlayerPrefs.GetInt("ScorePlayer1") + 250);
                PlayerPrefs.SetInt("ScorePlayer1Level", PlayerPrefs.GetInt("ScorePlayer1Level") + 250);
            }
            if (!ItsPlayer1)
            {
                PlayerPrefs.SetInt("ScorePlayer2", PlayerPrefs.GetInt("ScorePlayer2") + 250);
                PlayerPrefs.SetInt("ScorePlayer2Level", PlayerPrefs.GetInt("ScorePlayer2Level") + 250);
            }
        }
    
    
    }

    /// <summary>
    /// Sets the ship's broken state for SecondDamaged seconds, then restores movement and shooting.
    /// CanBeShoot stays false for another SecondDamaged / 2 seconds, which is 1.5 s when called
    /// with 3.
    /// </summary>
    IEnumerator TimeDamaged(float SecondDamaged)
    {
        ShipAnimator.SetBool("Damaged", true);

        HUDAvatar.sprite = AvatarCry;
        HUDEtatVaisseau.sprite = HUDVaisseauCassé;

        FlyingEffect.SetActive(false);
        BreakSmoke.SetActive(true);

        CanShoot = false;
        // Clearing CanMove also blocks new hits, because OnTriggerEnter2D checks it along with
        // CanBeShoot.
        CanMove = false;
        CanBeShoot = false;

        yield return new WaitForSeconds(SecondDamaged);

        ShipAnimator.SetBool("Damaged", false);

        HUDAvatar.sprite = Avatar;
        HUDEtatVaisseau.sprite = HUDVaisseau;

        BreakSmoke.SetActive(false);
        FlyingEffect.SetActive(true);

        CanShoot = true;
        CanMove = true;

        yield return new WaitForSeconds(SecondDamaged / 2f);

        CanBeShoot = true;
    }

    /// <summary>
    /// The parameter named Time hides UnityEngine.Time inside this method only.
    /// </summary>
    IEnumerator TimerInventaireLunch(float Time)
    {
        HUDTimerInventaire.SetActive(true);

        // Drains the timer image's fillAmount from 1 to 0 over Time seconds, and the wait below
        // then hides it when the drain ends.
        DOTween.To(x => HUDTimerInventaire.GetComponent<Image>().fillAmount = x, 1, 0, Time);

        yield return new WaitForSeconds(Time);

        HUDTimerInventaire.SetActive(false);
    }
}
