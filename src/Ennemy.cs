using DG.Tweening;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class Ennemy : MonoBehaviour
{
    [Header("Mouvement")]
    public float Decalage_X = 1.4f;
    public float Decalage_Y = 1.7f;

    // Position
    [Header("Distance")]
    public Transform Progression;
    public float DistanceEnemyPlayerMin;
    public float DistanceEnemyPlayer;
    public float DistanceEnemyPlayerMax;

    // Tir
    [Header("Tir")]
    public GameObject Missile;
    public float MinTimeShoot;
    public float MaxTimeShoot;
    private float ShootTime = 0f;
    private float Nextfire = 0f;
    private Vector3 MissilePosition;

    // Collectible
    [Header("Collectible")]
    public GameObject ItemLife;
    public GameObject ItemShield;
    public GameObject ItemDoubleShoot;
    public GameObject ItemTripleShoot;

    public float duration = 1f;
    [Header("Score")]
    public GameObject floatingTextPrefab;

    [Header("Sound and Effect")]
    public int ScoreValue;
    public GameObject EnemyEffect;
    public AudioSource TirAudioSource;
    public AudioSource ExplodeSource;

    [Header("ScreenShake")]
    public ScreenShaker screenShaker;

    // Mouvement
    private Transform enemyHolder;
    public float speed;
    public bool doMove;

    private void Start()
    {
        // Enemy Move
        enemyHolder = GetComponent<Transform>();
        // MoveEnemy runs once every Decalage_X seconds, so the horizontal spacing value also sets
        // the step rate (1.4 s by default).
        InvokeRepeating("MoveEnemy", .1f, Decalage_X);

        // Time Shoot
        MinTimeShoot = Random.Range(2f,6f);
        // MaxTimeShoot always lies 4 to 9 seconds above MinTimeShoot, so the fire window is never
        // empty (for example 3 to 10 s).
        MaxTimeShoot = MinTimeShoot + Random.Range(4f, 9f);


    }
    /// <summary>
    /// Called by GridSpawner right after Instantiate; it starts a faster 0.3 s step on top of the
    /// one Start will also schedule.
    /// </summary>
    public void InvokeRepeatingAgain()
    {
        // Enemy Move
        enemyHolder = GetComponent<Transform>();
        InvokeRepeating("MoveEnemy", .1f, .3f);

        // Time Shoot
        MinTimeShoot = Random.Range(2f, 6f);
        MaxTimeShoot = MinTimeShoot + Random.Range(4f, 9f);


    }
    private void Update()
    {
        // Le player Progresse Vers l'ennemi
        DistanceEnemyPlayer = transform.position.y - Progression.position.y;
        // DistanceEnemyPlayerMax is the lowest gap allowed: once the enemy is closer than this to
        // Progression, it removes itself with no score and no drop.
        if (DistanceEnemyPlayer < DistanceEnemyPlayerMax )
        {
            // l'ennemi Se fait Supprimer
            Destroy(this.gameObject);
            // Destroy is deferred to the end of the frame, so the lines after it still run this
            // frame.
            Destroy(Instantiate(EnemyEffect, this.transform.position, Quaternion.identity), 2.5f);
            // Joue le son D'explosion de l'ennemi
            ExplodeSource.pitch = Random.Range(0.8f, 1.2f);
            ExplodeSource.Play();
        }
        // Si le joueurs est trop proche.... 
        if (DistanceEnemyPlayer < DistanceEnemyPlayerMin)
        {
            // The enemy only starts stepping sideways once it is within DistanceEnemyPlayerMin;
            // until then MoveEnemy does nothing.
            doMove = true;
            // Incremente le temps d'attente
            ShootTime += Time.deltaTime;
        }

        // A new threshold is drawn every frame, so the delay between shots varies frame by frame
        // instead of being fixed per shot.
        Nextfire = Random.Range(MinTimeShoot, MaxTimeShoot);

        // Attend le temsp determiner avant de tirer puis check la distance
        if (ShootTime > Nextfire && DistanceEnemyPlayerMin > DistanceEnemyPlayer)
        {
            // L'ennemi Fire sur le J1 et J2
            Instantiate(Missile, transform.position, Quaternion.identity);
            TirAudioSource.Play();
            // Resetting here means the next shot needs the full wait again, counted only while in
            // range.
            ShootTime = 0f;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Si ennemi touche par Le missile J1/J2 alors explose et supprime missile , puis Score++
        // sinon Joue le son avant de supprimer le missile 
        if (other.gameObject.tag == "MissileP1")
        {
            // score ++
            PlayerPrefs.SetInt("ScorePlayer1", PlayerPrefs.GetInt("ScorePlayer1") + ScoreValue);
            // Both the running total and the per-level total grow, so the level score can be shown
            // apart from the overall one.
            PlayerPrefs.SetInt("ScorePlayer1Level", PlayerPrefs.GetInt("ScorePlayer1Level") + ScoreValue);
            screenShaker.Shake(duration);

            //Supprime le missile atteint
            Destroy(other.gameObject);
            // Invoc l'ennemi puis supprime
            Destroy(Instantiate(EnemyEffect, transform.position, Quaternion.identity), 2.5f);
            // This moves the prefab asset itself, not the spawned copy made on the line above.
            EnemyEffect.transform.position = this.transform.position;
            // Joue le son D'explosion de Missile
            ExplodeSource.pitch = Random.Range(0.8f, 1.2f);
            ExplodeSource.Play();

            // With no prefab set the score popup is skipped, but scoring and drops still happen.
            if (floatingTextPrefab)
            {
                ShowFloatingText();
            }

            InstantiateCollectible();
            Destroy(gameObject);
        }

        if (other.gameObject.tag == "MissileP2")
        {
            // score ++
            PlayerPrefs.SetInt("ScorePlayer2", PlayerPrefs.GetInt("ScorePlayer2") + ScoreValue);
            PlayerPrefs.SetInt("ScorePlayer2Level", PlayerPrefs.GetInt("ScorePlayer2Level") + ScoreValue);
            screenShaker.Shake(duration);

            //Supprime le missile atteint
            Destroy(other.gameObject);

            // Invoc l'ennemi puis supprime
            Destroy(Instantiate(EnemyEffect, transform.position, Quaternion.identity), 2.5f);

            // Joue le son D'explosion de Missile
            ExplodeSource.pitch = Random.Range(0.8f, 1.2f);
            ExplodeSource.Play();


            if (floatingTextPrefab)
            {
                ShowFloatingText();
            }
            InstantiateCollectible();

            Destroy(gameObject);
        }

    }

    void ShowFloatingText()
    {
            // The text is written on the prefab before cloning, so the clone shows ScoreValue.
            floatingTextPrefab.GetComponent<TextMesh>().text = "" + ScoreValue;

        // on Indique dans le text la valeur "ScoreValue"
       var go = Instantiate(floatingTextPrefab, transform.position, Quaternion.identity);

        

        Destroy(go, 0.5f);
    }

    private void MoveEnemy()
    {
        // speed is signed: its sign gives the direction and it is flipped at each wall.
        if(doMove) {

            enemyHolder.position += Vector3.right * speed;

            foreach (Transform Enemy in enemyHolder)
            {
                // Any child beyond x ±10.5 reverses the whole group and drops it by Decalage_Y,
                // and the return makes this happen once per step.
                if(Enemy.position.x < -10.5 || Enemy.position.x > 10.5)
                {
                    speed= speed*-1f;
                    enemyHolder.position += Vector3.down * Decalage_Y;
                    
                    return;
                }
            
                // When a single child is left, the step rate speeds up to 0.25 s.
                if (enemyHolder.childCount==1)
                {
                    CancelInvoke();
                    InvokeRepeating("MoveEnemy", .25f, .25f);
                }
            }
        }
    }

    private void InstantiateCollectible()
    {
        // A roll of 0 to 99. Life drops on 1 to 4, shield on 5 to 9, double shot on 10 to 12,
        // triple shot on 13 and 14; anything else gives no drop.
        int Roll = Random.Range(0, 100);
        // % Chance d'avoir un Drop
        // Si valeur entre 0 et 4 instant Item vie si le Player en posséde pas déja 3
        if (Roll > 0 && Roll < 5 && PlayerPrefs.GetInt("PlayersLife") < 3 && PlayerPrefs.GetInt("PlayersLife") > 0)
        {
            Instantiate(ItemLife, transform.position, Quaternion.identity);
        }
        // Si valeur entre 5 et 9 instant Item Shield
        if (Roll >= 5 && Roll <= 9)
        {
            Instantiate(ItemShield, transform.position, Quaternion.identity);
        }
        // Si valeur entre 10 et 12 instant Item doublePower
        if (Roll > 9 && Roll <= 12)
        {
            Instantiate(ItemDoubleShoot, transform.position, Quaternion.identity);
        }
        // Si valeur entre 13 et 15 instant Item triplePower
        if (Roll > 12 && Roll < 15)
        {
            Instantiate(ItemTripleShoot, transform.position, Quaternion.identity);
        }
    }

}
