using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Life : MonoBehaviour
{
    public Transform HUDVie;
    public PlayerControl Player1;
    public PlayerControl Player2;


    [Header("Vie")]
    public int PlayerLife= 3;

    [Header("Sprite par vie")]
    private SpriteRenderer LifeSprite;
    public GameObject[] Vie;
    
    [Header("Sound / Effects")]
    public GameObject lifeBar;
    public GameObject Cable;
    public GameObject particules;
    [Space]
    public AudioSource LifeShake;
    public AudioSource LifeExplode;


    // Startup 
    private bool CanBeTouch = true;


    // lerp Joueur

    // --- Lerp ---
    public float lerpSpeed = 1f;
    private float lerpedFactor;
    private float goal;

    // Déplacement Joueur (speed)
    public float speed = 10f;

    void Start()
    {
        LifeSprite = GetComponent<SpriteRenderer>();

        // The life count is shared across scenes through PlayerPrefs and written back every frame
        // further down.
        PlayerLife = PlayerPrefs.GetInt("PlayersLife");
    }
    private void Update()
    {
        // --- Lerp ---
        if (Input.GetKeyDown(KeyCode.S))
        {
            // Holding S steers left and DownArrow steers right. Releasing either key brings the
            // target back to 0, which eases the movement to a stop.
            goal = -1;
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            goal = 0;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            goal = 1;
        }
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            goal = 0;
        }
        lerpedFactor = Mathf.Lerp(lerpedFactor, goal, Time.deltaTime * lerpSpeed);
        transform.Translate(Vector3.right * speed * Time.deltaTime * lerpedFactor);

        // HUD Position
        HUDVie.position = new Vector3(transform.position.x,transform.position.y -1, -4);

        // Sprite Rotation
        transform.Rotate(new Vector3(0, 0, -100) * Time.deltaTime);

        // particules
        particules.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z + 5);

        // Gestion Sprite en fonction du joueur si 0,1,2,3
        SpriteLife();

        // Stays true on every later frame, but the object is gone by then.
        if (PlayerLife <= 0)
        {
            Destroy(Cable);
            Destroy(particules);
            Destroy(lifeBar);
            Destroy(this.gameObject);
            LifeExplode.Play();
        }

        // The HUD and Ennemy both read this key, so it has to follow PlayerLife every frame.
        PlayerPrefs.SetInt("PlayersLife", PlayerLife);
    }
    public void SpriteLife()
    {
        
        // Vie[0] is removed first, then Vie[1]. Zero or a negative value hides all three.
        if (PlayerLife >= 3)
        {
            Vie[0].SetActive(true);
            Vie[1].SetActive(true);
            Vie[2].SetActive(true);

        } else if (PlayerLife == 2)
        {
            Vie[0].SetActive(false);
            Vie[1].SetActive(true);
            Vie[2].SetActive(true);

        } else if (PlayerLife == 1)
        {
            Vie[0].SetActive(false);
            Vie[1].SetActive(false);
            Vie[2].SetActive(true);
        }
        else { 
            Vie[0].SetActive(false);
            Vie[1].SetActive(false);
            Vie[2].SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Joueur Touche Missile ennemi.. Si le joueur possèdr encore des vie alors l'ennemi se fait supprimer 
        // la vie du joueur se decremente
        if (other.gameObject.tag == "Missile Enemy" && CanBeTouch)
        {
            
            // Blocks more hits until Invicibility ends 2.5 s later, which matches the five 0.5 s
            // scale tweens.
            CanBeTouch = false;
            StartCoroutine(Invicibility());
            // on retire une vie au joueur
            PlayerLife --;
            // Joue le son de choque joueur
            LifeShake.Play();

        }
        if (other.gameObject.tag == "Mur Lv3 Gauche" && CanBeTouch)
        {
            CanBeTouch = false;
            StartCoroutine(Invicibility());

            // on retire une vie au joueur
            PlayerLife--;
            // Joue le son de choque joueur
            LifeShake.Play();
        }
        if (other.gameObject.tag == "Mur Lv3 Droite" && CanBeTouch)
        {
            CanBeTouch = false;
            StartCoroutine(Invicibility());

            // on retire une vie au joueur
            PlayerLife--;
            // Joue le son de choque joueur
            LifeShake.Play();
        }
        if (other.gameObject.tag == "Chaine" && CanBeTouch)
        {
            CanBeTouch = false;
            StartCoroutine(Invicibility());

            // on retire une vie au joueur
            PlayerLife--;
            // Joue le son de choque joueur
            LifeShake.Play();
        }
        if (other.gameObject.tag == "Mur Lv3" && CanBeTouch)
        {
            CanBeTouch = false;
            // The block version keeps repeating until StopInvicibilityBlock sets CanBeTouch back,
            // so damage stays off while the player is against the wall.
            StartCoroutine(InvicibilityBlock());

            // on retire une vie au joueur
            PlayerLife--;
            // Joue le son de choque joueur
            LifeShake.Play();
            

        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Si le joueur touche le mur alors il peut plus utiliser ses controles.. il va vers le haut
        if (other.gameObject.tag == "Mur Lv3 Gauche")
        {
           transform.position += new Vector3(0.1f,0,0);
            // Drag stays off while the player touches the left wall and comes back on in
            // OnTriggerExit2D.
            Player1.CanDrag = false;
            // on desactive le player1

        }
        if (other.gameObject.tag == "Mur Lv3 Droite")
        {
            transform.position -= new Vector3(0.1f, 0, 0);
            Player2.CanDrag = false;
            // on desactive le player2

        }
        if (other.gameObject.tag == "Mur Lv3")
        {
            // Tant que le joueur touche le truc il se deplace vers l'extérieur du trigger
            if(transform.position.x - other.transform.position.x < 0)
            {
                transform.position -= new Vector3(0.1f, 0, 0);
            }
            if (transform.position.x - other.transform.position.x >= 0)
            {
                transform.position += new Vector3(0.1f, 0, 0);
            }


        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Mur Lv3 Gauche")
        {
            // on re-active
            Player1.CanDrag = true;

        }

        if (other.gameObject.tag == "Mur Lv3 Droite")
        {
            // on re-active
            Player2.CanDrag = true;

        }
        if (other.gameObject.tag == "Mur Lv3")
        {
            // on re-active tant que le joueur touche pas une explostion ou un trigger mur
            if (transform.position.x - other.transform.position.x < 0)
            {
                transform.position -= new Vector3(0.1f, 0, 0);
                StartCoroutine(StopInvicibilityBlock());
            }
            if (transform.position.x - other.transform.position.x >= 0)
            {
                transform.position += new Vector3(0.1f, 0, 0);
                StartCoroutine(StopInvicibilityBlock());
            }
        }
    }
    IEnumerator Invicibility()
    {
        Vector3 Grand = new Vector3(1.25f, 1.25f, 1.25f);
        Vector3 Petit = new Vector3(0.75f, 0.75f, 0.75f);

        Sequence InvSpawn = DOTween.Sequence();

        InvSpawn.Append(transform.DOScale(Grand, .5f)).
        Append(transform.DOScale(Petit, .5f)).
        Append(transform.DOScale(Grand, .5f)).
        Append(transform.DOScale(Petit, .5f)).
        Append(transform.DOScale(Vector3.one, .5f));



        yield return new WaitForSeconds(2.5f);
        CanBeTouch = true;

    }
    IEnumerator InvicibilityBlock()
    {
        Vector3 Grand = new Vector3(1.25f, 1.25f, 1.25f);
        Vector3 Petit = new Vector3(0.75f, 0.75f, 0.75f);

        Sequence InvSpawn = DOTween.Sequence();

        InvSpawn.Append(transform.DOScale(Grand, .5f)).
        Append(transform.DOScale(Petit, .5f)).
        Append(transform.DOScale(Grand, .5f)).
        Append(transform.DOScale(Petit, .5f)).
        Append(transform.DOScale(Vector3.one, .5f));

        yield return new WaitForSeconds(2.5f);

        if (CanBeTouch == false)
        {
            StartCoroutine(InvicibilityBlock());
        }
    }
    IEnumerator StopInvicibilityBlock()
    {
        // StopCoroutine is given a new enumerator here, so the running InvicibilityBlock loop is
        // not the one targeted; that loop ends only when it sees CanBeTouch true.
        StopCoroutine(InvicibilityBlock());
        Sequence InvSpawn = DOTween.Sequence();

        InvSpawn.Append(transform.DOScale(Vector3.one, .5f));
        yield return new WaitForSeconds(0.5f);
        // Set only after the 0.5 s return to normal size.
        CanBeTouch = true;
    }
        
}
