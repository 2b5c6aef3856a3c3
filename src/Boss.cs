/*
 * Runs a boss enemy from Update. Each frame it checks its distance to the Progression object,
 * plays the death sequence once life is gone, wanders and re-enters the arena during the boss
 * fight, and fires missile bursts when close enough. Hits from player missiles or from the player
 * go through OnTriggerEnter2D into BeFrapped. BeFrapped turns off the collider and shooting,
 * knocks the boss 20 units up and sets RetFight. Update then waits three seconds and calls
 * ReturntoFight, which restores both. Movement uses DOTween moves, and the animator controller is
 * swapped between Idle, Attaque, Defense and Mort.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Boss : MonoBehaviour
{
    [Header("Life")]
    public int Life = 10;

    [Header("Position et Distance")]
    public GameObject Progression;
    public Vector3 StartPosition;

    /// <summary>
    /// These bounds give the random wander and re-entry points, and OnDrawGizmos draws a box from
    /// them.
    /// </summary>
    [Header("Déplacement")]
    float MinX = -10;
    float MaxX = 10;
    float MinY = 78.5f;
    float MaxY = 82;

    [Space]
    public float DistanceEnemyPlayerMin;
    /// <summary>
    /// This is the boss y minus the Progression y, recomputed each frame. Below
    /// DistanceEnemyPlayerMax the boss is removed, and below DistanceEnemyPlayerMin it may shoot.
    /// </summary>
    public float DistanceEnemyPlayer;
    public float DistanceEnemyPlayerMax;
    public int ScoreValue;
    float RandomPositionX;
    float RandomPositionY;
    float TimeStay;
    public float NextMove;
    bool CanMove;
    /// <summary>
    /// Counts wander moves since the last re-entry.
    /// </summary>
    float NumMove;
    public bool RetFight;
    Vector3 RollBack;
    Vector3 NewfightCoordonné;

    [Header("Tir")]
    public GameObject Missile;
    /// <summary>
    /// Every hit clears this and only ReturntoFight sets it again, so the boss cannot fire while
    /// knocked back.
    /// </summary>
    bool CanShootAgain = true;
    public float MinTimeShoot;
    public float MaxTimeShoot;
    float ShootTime;
    float Nextfire;
    Vector3 MissilePosition;
    public Vector3 DécalageMissileShoot;
    Vector3 ShootPosition;

    [Header("LifeBar")]
    public GameObject LifeBar;
    public float Proportion;
    public Image HUDLifeEffect;
    public Image HUDLife;


    [Header("Sound and Effect")]
    public Animator AnimBoss;
    public RuntimeAnimatorController Attaque;
    public RuntimeAnimatorController Defense;
    public RuntimeAnimatorController Idle;
    public RuntimeAnimatorController Mort;
    public GameObject ExplosionBossEffect;
    public GameObject ParticuleAraigné1;
    public GameObject ParticuleAraigné2;
    /// <summary>
    /// BeFrapped sets this when life runs out, and Update clears it so the death sequence runs
    /// once.
    /// </summary>
    bool Dead;
    public GameObject EnemyEffect;
    public AudioSource TirAudioSource;
    public AudioSource ExplodeSource;

    [Header("ScreenShake")]
    public ScreenShaker screenShaker;
    public float duration = 1f;

    [Header("Gizmos")]
    public Color GizmosColor;
    public float A;
    float ReturnDelay = 3f;

    void Start()
    {
        StartPosition = transform.position;
        AnimBoss.runtimeAnimatorController = Idle;
        // Gives the HUD fill per life point. For example, Life 10 gives 0.1.
        Proportion = (1 / (float)Life);

    }

    void Update()
    {
        DistanceEnemyPlayer = transform.position.y - Progression.transform.position.y;
        if (DistanceEnemyPlayer < DistanceEnemyPlayerMax)
        {
            // Destroy takes effect at the end of the frame, so the rest of Update still runs this
            // frame.
            Destroy(gameObject);
            Destroy(Instantiate(EnemyEffect, transform.position, Quaternion.identity), 2.5f);
            ExplodeSource.pitch = Random.Range(0.8f,1.2f);
            ExplodeSource.Play();
        }

        //DeadScene
        if (Life <= 0 && Dead)
        {
            // Dead is cleared first so this block runs once. StopAllCoroutines also cancels any
            // pending ReturnToIdleAnim, which would otherwise replace Mort.
            Dead = false;
            LifeBar.GetComponent<LifeBarBossAnim>().BossDead();
            StopAllCoroutines();
            GameObject ExplosionGo = Instantiate(ExplosionBossEffect, transform.position, Quaternion.identity);
            // The explosions and steam particles all end up 5 units lower on z than the boss.
            GameObject ExplosionGo2 = Instantiate(ExplosionBossEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 5), Quaternion.identity);
            ExplosionGo.transform.position = transform.position;
            ExplosionGo.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 5);
            ExplosionGo2.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 5);
            Destroy(ExplosionGo, 4.75f);
            Destroy(ExplosionGo2, 4.75f);
            AnimBoss.runtimeAnimatorController = Mort;
            GameObject Vapeur1 = Instantiate(ParticuleAraigné1, transform.position, Quaternion.identity);
            GameObject Vapeur2 = Instantiate(ParticuleAraigné2, transform.position, Quaternion.identity);
            Vapeur1.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 5);
            Vapeur2.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 5);
            Destroy(Vapeur1, 5f);
            Destroy(Vapeur2, 5f);
            // The effects were not parented to the boss, so they outlive its removal at 3.25 s.
            Destroy(gameObject, 3.25f);
        }

        //Mecanique de Fight
        if (Progression.GetComponent<SpeedLevel>().BossFight == true)
        {
            LifeBar.SetActive(true);

            // The literal 10 holds until the first hit, so FightEngage restarts its move to (0,
            // 80) every frame until then.
            if (Life == 10)
            {
                FightEngage();
            }

            Sequence sequence = DOTween.Sequence();

            // A new random point is drawn every frame, and ReturntoFight uses whichever pair was
            // drawn last.
            RandomPositionX = Random.Range(MinX, MaxX);
            RandomPositionY = Random.Range(MinY, MaxY);
            TimeStay += Time.deltaTime;
            // CanMove starts false and only ReturntoFight sets it, so wandering begins after the
            // first knock-back. Each move tweens x to the random value over 0.5 s, keeps y and
            // sets z to 0.
            if (TimeStay >= NextMove && CanMove == true)
            {
                sequence.Append(transform.DOMove(new Vector3(RandomPositionX, transform.position.y), 0.5f));
                NumMove++;
                TimeStay = 0;

                // After three moves the boss dips and re-enters at a new random x and y. With
                // NextMove 2, that happens about every six seconds.
                if (NumMove >= 3f)
                {
                    ReturntoFight();
                    NumMove = 0;
                }
            }
        }

        // After a knock-back, A counts up to ReturnDelay (3 s) before the boss returns to the arena.
        if (RetFight == true)
        {
            A += Time.deltaTime;
            if (ReturnDelay <= A)
            {
                RetFight = false;
                ReturntoFight();
                A = 0f;
            }
        }

        // Nextfire is redrawn every frame, so a burst starts on the first frame ShootTime beats a
        // fresh draw between MinTimeShoot and MaxTimeShoot. ShootTime resets only when a burst
        // starts.
        ShootTime += Time.deltaTime;
        ShootPosition = transform.position + DécalageMissileShoot;
        Nextfire = Random.Range(MinTimeShoot, MaxTimeShoot);

        if (ShootTime > Nextfire && DistanceEnemyPlayerMin > DistanceEnemyPlayer)
        {
            if (CanShootAgain == true)
            {
                AnimBoss.runtimeAnimatorController = Attaque;
                if (ShootTime > Nextfire && DistanceEnemyPlayerMin > DistanceEnemyPlayer)
                {
                    MissilePosition = transform.position;
                    MissilePosition.y -= 0.65f;
                    // The coroutine is started by name so that StopCoroutine("Shoot") in the hit
                    // handlers can cancel it.
                    StartCoroutine("Shoot");
                    TirAudioSource.Play();
                    ShootTime = 0;
                }
            }

            StartCoroutine(ReturnToIdleAnim(2));
        }
    }

    /// <summary>
    /// Spawns seven missiles 0.1 s apart at ShootPosition. Update recomputes that position every
    /// frame, so later missiles follow the boss as it moves.
    /// </summary>
    private IEnumerator Shoot()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(Missile, ShootPosition, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(Missile, ShootPosition, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(Missile, ShootPosition, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(Missile, ShootPosition, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(Missile, ShootPosition, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(Missile, ShootPosition, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(Missile, ShootPosition, Quaternion.identity);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each player missile adds ScoreValue to that player's total and per-level PlayerPrefs
        // scores and costs one life. Touching the player costs no life but still triggers the hit
        // reaction.
        if (other.gameObject.tag == "MissileP1")
        {
            CanShootAgain = false;
            StopCoroutine("Shoot");
            PlayerPrefs.SetInt("ScorePlayer1", PlayerPrefs.GetInt("ScorePlayer1") + ScoreValue);
            PlayerPrefs.SetInt("ScorePlayer1Level", PlayerPrefs.GetInt("ScorePlayer1Level") + ScoreValue);
            Life -= 1;
            Destroy(other.gameObject);
            BeFrapped();
        }
        if (other.gameObject.tag == "MissileP2")
        {
            CanShootAgain = false;
            StopCoroutine("Shoot");
            PlayerPrefs.SetInt("ScorePlayer2", PlayerPrefs.GetInt("ScorePlayer2") + ScoreValue);
            PlayerPrefs.SetInt("ScorePlayer2Level", PlayerPrefs.GetInt("ScorePlayer2Level") + ScoreValue);
            Life -= 1;
            Destroy(other.gameObject);
            BeFrapped();
        }
        if (other.gameObject.tag == "Player")
        {
            // BeFrapped shakes the screen too, so player contact shakes it twice.
            screenShaker.Shake(duration);
            BeFrapped();
        }
    }


    /// <summary>
    /// Moves the boss to (0, 80) in 0.25 s, the centre of the gizmo box.
    /// </summary>
    private void FightEngage()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOMove(new Vector3(0, 80, 0), 0.25f));
    }

    /// <summary>
    /// This is the shared hit reaction. The collider stays off until ReturntoFight, so hits cannot
    /// register during the knock-back. On the last life it is never turned back on.
    /// </summary>
    private void BeFrapped()
    {
        CanShootAgain = false;
        StopCoroutine("Shoot");
        AnimBoss.runtimeAnimatorController = Defense;
        GetComponent<PolygonCollider2D>().enabled = false;
        StartCoroutine(AnimationLB());
        screenShaker.Shake(duration);

        GameObject Explosion = Instantiate(ExplosionBossEffect, transform.position, Quaternion.identity);
        Destroy(Explosion, 2.8f);
        ExplodeSource.pitch = Random.Range(0.8f,1.2f);
        ExplodeSource.Play();

        CanMove = false;
        // With life left, the boss recoils after 0.75 s. Otherwise, Dead makes Update run the
        // death sequence on the next frame.
        if (Life > 0)
        {
            StartCoroutine(WaitBeforeRollBack(0.75f));
        }
        else
        {
            CanMove = false;
            Dead = true;
            Sequence sequence = DOTween.Sequence();
            sequence.Append(transform.DOMove(transform.position, 0.0001f));
        }
    }

    /// <summary>
    /// Tweens to 1 unit below the last random point, then onto it, 0.25 s each. It then turns
    /// moving, shooting and the collider back on. Idle returns after 6 s.
    /// </summary>
    private void ReturntoFight()
    {
        StartCoroutine(ReturnToIdleAnim(6));
        CanShootAgain = true;
        Sequence sequence = DOTween.Sequence();
        NewfightCoordonné = new Vector3(RandomPositionX, RandomPositionY, 0);
        sequence.Append(transform.DOMove(NewfightCoordonné - new Vector3(0, 1), 0.25f));
        sequence.Append(transform.DOMove(NewfightCoordonné, 0.25f));
        CanMove = true;
        GetComponent<PolygonCollider2D>().enabled = true;
    }
    /// <summary>
    /// After the delay the boss dips 1 unit, then rises 20 units above where it stood. RetFight
    /// makes Update call ReturntoFight three seconds later.
    /// </summary>
    private IEnumerator WaitBeforeRollBack(float sec)
    {
        yield return new WaitForSeconds(sec);
        Sequence sequence = DOTween.Sequence();
        RollBack = transform.position + new Vector3(0, 20);
        sequence.Append(transform.DOMove(transform.position - new Vector3(0, 1), 0.25f));
        sequence.Append(transform.DOMove(RollBack, 0.25f));
        RetFight = true;
    }

    /// <summary>
    /// Restores Idle after the delay unless StopAllCoroutines cancels it first.
    /// </summary>
    private IEnumerator ReturnToIdleAnim(float sec)
    {
        yield return new WaitForSeconds(sec);
        AnimBoss.runtimeAnimatorController = Idle;
    }

    //Dessiner le gizmo dans scene
    private void OnDrawGizmos()
    {
        // The box is 20 wide (MaxX × 2) and 4 tall around (0, 80), spanning y 78 to 82.
        Gizmos.color = GizmosColor;
        Gizmos.DrawWireCube(new Vector3(0, 80, 0), new Vector3(MaxX * 2, 4, 1));
    }

    private void AnimationLifeBar()
    {
    }
    /// <summary>
    /// Life * Proportion is read as each tween starts. For example, three hits from 10 life fill
    /// both bars to 0.7.
    /// </summary>
    private IEnumerator AnimationLB()
    {
        // The main bar drops to the life left in 0.25 s. The effect bar follows 0.75 s later, so the
        // lost chunk shows briefly.
        DOTween.To(x =>
        {
            HUDLife.fillAmount = x;
        }, HUDLife.fillAmount, Life * Proportion, 0.25f);

        yield return new WaitForSeconds(0.75f);
        DOTween.To(y =>
        {
            HUDLifeEffect.fillAmount = y;
        }, HUDLifeEffect.fillAmount, Life * Proportion, 0.25f);
    }

}
