using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GridSpawner : MonoBehaviour
{
    // Les variables du gridspawner vont nous permettre de contrôler la position et le nombres d'ennemi dans la grille
    public int xCount;
    public int yCount;
    public int TotalCount;

    public int MaxCount;

    public float xSpacing;
    public float ySpacing;

    // le gameobject sur lequel on applique la formule
    public GameObject spawnThis;


    public int NbEnnemy;
    public List<int> WhoInstantiate;

    [Header("Gizmos")]
    public Color GizmosColor;

    // Cette fonction s'executera dans le model au lancement du jeu

    void OnEnable() 
    {

        //On remplie une list du nombre d'ennemi à faire apparaitre

        // False generer aléatoire tant que fausse
        while (WhoInstantiate.Count != NbEnnemy)
        {
            // The values drawn run from 1 to TotalCount, as the cells are numbered below.
            int SpawnRdm = Random.Range(1, TotalCount + 1);
            // Check si un nb unique n'est pas dans la list

            if(!WhoInstantiate.Contains(SpawnRdm))
            {
                // Ajoute le nombre aléatoire dans la liste
                WhoInstantiate.Add(SpawnRdm);
            }
        }

        StartCoroutine(WaitAndInstantiate());
    }
    IEnumerator WaitAndInstantiate()
    {
        yield return new WaitForSeconds(2);
        // On copie combien de boucle on a effectué pour attribuer une unité à chaque ennemi
        int CellNumber = 0;
        // On va boucler tous l'axe x 
        for (int i = 0; i < xCount; ++i)
        {
            // Sur le nombre possible sur l'axe x , boucle sur l'axe y et on fait spawn un ennemi

            for (int j = 0; j < yCount; ++j)
            {
                // The index is raised before the check, so grid cells are numbered from 1 to
                // xCount*yCount.
                CellNumber ++;
                if(WhoInstantiate.Contains(CellNumber))
                {
                    // Sur l'axe x 
                    float x = xSpacing * i + transform.position.x;

                    // Sur l'axe y
                    float y = ySpacing * j + transform.position.y;

                    // Cells are laid out from this object's position toward +x and +y; for example
                    // cell (2,1) with 1.5 spacing sits at +3, +1.5.
                    GameObject obj = Instantiate(spawnThis, new Vector3(x, y, 0), Quaternion.identity);

                    obj.transform.parent = gameObject.transform;

                    // Requires spawnThis to carry an Ennemy component.
                    obj.GetComponent<Ennemy>().InvokeRepeatingAgain();
                }
            }
        } 
    }
    void OnDrawGizmos()
    {
        for (int i = 0; i < xCount; ++i)
        {
            for (int j = 0; j < yCount; ++j)
            {
                // rayon ennemi
                float x = xSpacing * i + transform.position.x;
                float y = ySpacing * j + transform.position.y;

                

                Gizmos.DrawWireSphere(new Vector3(x, y, 0), 0.2f);
                
            }
        }
        // zone de spawn ennemi
        Gizmos.color = GizmosColor;
        // The spawn box size is fixed at 8×1 and does not follow xCount or ySpacing.
        Gizmos.DrawWireCube(transform.position, new Vector3(8, 1, 1));


    }
}
