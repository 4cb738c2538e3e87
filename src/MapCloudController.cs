/*
 * Moves a cloud sprite leftward across the map without end. Awake keeps the cloud's placed x,
 * picks a random height, takes a duration range from type, then tweens the cloud linearly to the
 * left edge. Each tween's completion calls Restart, which puts the cloud back at the right edge
 * with a new height and a full-length duration. LateUpdate and OnRenderObject round the position
 * only for drawing and then put the exact value back.
 */
using UnityEngine;
using DG.Tweening;

public class MapCloudController : MonoBehaviour
{
    [SerializeField]
    int type;

    const int MINX = -160;
	const int MAXX = 170;

    const int MINY = 185;
	const int MAXY = 250;

    const int MAXSEC1 = 70;
	const int MINSEC1 = 67;

    const int MAXSEC2 = 110;
	const int MINSEC2 = 107;

    const int MAXSEC3 = 160;
	const int MINSEC3 = 157;

    int maxSec;
    int minSec;


    void Awake()
    {
        //-160から170
        //185から250
        int x = (int)this.gameObject.transform.position.x; 
        int y = Random.Range(MINY, MAXY);

        // Integer Random.Range excludes its maximum, so type 1 gives 67 to 69 seconds, type 2
        // gives 107 to 109 and type 3 gives 157 to 159.
        if(type == 1){
            this.maxSec = MAXSEC1;
            this.minSec = MINSEC1;
        }
        else if(type == 2){
            this.maxSec = MAXSEC2;
            this.minSec = MINSEC2;
        }
        else if(type == 3){
            this.maxSec = MAXSEC3;
            this.minSec = MINSEC3;
        }

        this.gameObject.transform.position = new Vector3(x, y, 0);


        // The duration is scaled by how far the cloud already is from the left edge, so its speed
        // is close to that of a full crossing; for example x = 5 gives 165 / 330 = 0.5, and a roll
        // of 68 becomes FloorToInt(34.0) = 34 seconds.
        float currentX = x - MINX;
        float allDistance = MAXX - MINX;
        float per = currentX / allDistance;
        float sec = Mathf.FloorToInt(Random.Range(this.minSec, this.maxSec) * per);
        this.gameObject.transform.DOMoveX(MINX, sec)
        .SetEase(Ease.Linear)
        .OnComplete(() =>
        {
            Restart();
        });
    }

    void Restart(){
        int y = Random.Range(MINY, MAXY);

        this.gameObject.transform.position = new Vector3(MAXX, y, 0);

        // With int arguments this is a whole number of seconds, the full range for a right-to-left
        // crossing.
        float sec = Random.Range(this.minSec, this.maxSec);
        this.gameObject.transform.DOMoveX(MINX, sec)
        .SetEase(Ease.Linear)
        .OnComplete(() =>
        {
            Restart();
        });
    }

    Vector3 cashPosition;
    
    /// <summary>
    /// Snaps the local position to whole units before rendering; the unrounded value is kept in
    /// cashPosition so OnRenderObject can restore it after the camera has drawn.
    /// </summary>
    void LateUpdate() 
    {//これが無いとなぜか背景のピクセル飛びを直せない...
         if (this.gameObject != null) 
         {
             cashPosition = this.gameObject.transform.localPosition;
             this.gameObject.transform.localPosition = new Vector3(Mathf.RoundToInt(cashPosition.x), Mathf.RoundToInt(cashPosition.y), Mathf.RoundToInt(cashPosition.z));
         }
     }

     void OnRenderObject() 
     {//これが無いとなぜか背景のピクセル飛びを直せない...
         if (this.gameObject != null) 
         {
             this.gameObject.transform.localPosition = cashPosition;
         }
     }
}
