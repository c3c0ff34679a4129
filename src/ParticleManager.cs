/*
 * Spawns green touch-effect particles at the first touch while ParticleFlg is set: one on touch
 * start, then one on every third move. Each effect is parented to the ParticleCamera object and
 * destroyed when its lifetime runs out.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
  private int ParticleCnt;
  private int ParticleOnCnt;
  private GameObject[] ParticleObj=new GameObject[10];
  private GameObject ParticleCamera;
  public bool ParticleFlg;

  void Start()
  {
    ParticleFlg=true;
    ParticleCamera=GameObject.Find("ParticleCamera");
  }

  void Update()
  { 
    if(ParticleFlg)
    {
      if(Input.touchCount!=0)
      {
        if (Input.GetTouch (0).phase == TouchPhase.Began) 
        {
          // Setting 2 here makes the next ParticleStart increment to 3, a multiple of 3, so a
          // touch start always spawns an effect.
          ParticleCnt=2;
          ParticleStart();
        }
        if (Input.GetTouch (0).phase == TouchPhase.Moved) 
        {
          ParticleStart();
        }
        if (Input.GetTouch (0).phase == TouchPhase.Ended) 
        {
          ParticleCnt=0;
        }
      }
    }
  }
  
  private void ParticleStart()
  {
    if(ParticleCnt<20)
    {
      ParticleCnt++;
      // The counter runs 1 to 19 and wraps at 20 to 1, so spawns fall on 3, 6 and so on up to 18,
      // then four calls later on 3 again.
      if(ParticleCnt==20)
      {
        ParticleCnt=1;
      }
      if(ParticleCnt%3==0)
      {
        ParticleOnCnt++;
        ParticleObj[ParticleOnCnt-1]=(GameObject)Resources.Load("TouchEffect");
        ParticleObj[ParticleOnCnt-1].GetComponent<Renderer>().sortingOrder=1;
        //　スクリーン座標を基準とした、タッチ座標からキャラ座標を求める。
        Vector3 screenPos =  Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x,Input.GetTouch (0).position.y,-50));
          
        ParticleObj[ParticleOnCnt-1].transform.position = new Vector3(screenPos.x,screenPos.y,-50);
        ParticleObj[ParticleOnCnt-1]=Instantiate(ParticleObj[ParticleOnCnt-1]) as GameObject;
        ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().startColor=new Color(0.1f,0.5f,0.1f);
        ParticleObj[ParticleOnCnt-1].transform.parent = ParticleCamera.transform;
        ParticleObj[ParticleOnCnt-1].name ="TouchEffect"+ParticleOnCnt;
        ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().Play();
        // The clone is destroyed after startLifetime.
        Destroy(ParticleObj[ParticleOnCnt-1],ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().startLifetime);

        // ParticleOnCnt cycles 1 to 10, reusing the ten array slots and the names TouchEffect1 to
        // TouchEffect10.
        if(ParticleOnCnt==10)
        {
         ParticleOnCnt=0;
        }
      }
    }
  }
}
