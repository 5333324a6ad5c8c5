/*
 * Animates a bird by walking randomly along a chain of four states, Ani0 to Ani3, each tied to an
 * Animator clip. Every frame adds the elapsed time to TimeCount; once it passes TimeSwich, the
 * current case draws a new interval, plays the next clip and moves one step along the chain.
 * LAST_STATIC records the state just left and steers the next pick. Reversed steps set the
 * PlayBack float to -1 and turn the bird 180 degrees about Y, and several forward steps set it
 * back to 1 and zero the rotation. Start must run first, since it fetches the Animator that every
 * case uses.
 */
using UnityEngine;

public class BirdCtl1 : MonoBehaviour
{
    public enum BirdStatic
    {
        BirdAni0,BirdAni1,BirdAni2,BirdAni3
    }
    
    private Animator BirdAnimator;
    /// <summary>
    /// Wait before the first switch; after that each switch redraws it between minTimeSwitch and
    /// 1.5 seconds.
    /// </summary>
    private float TimeSwich = 1.5f;//持续时间
    public float minTimeSwitch = 0.5f;
    /// <summary>
    /// Seconds since the last switch, reset to zero on each switch.
    /// </summary>
    private float TimeCount = 0;//计数

    
    public AnimationClip BirdAni2;
    
        public BirdStatic BIRD;//状态机
        /// <summary>
        /// Start does not set this, so it begins at the enum default BirdAni0 unless assigned in
        /// the Inspector, and the first switch out of Ani0 takes the plain branch.
        /// </summary>
        public BirdStatic LAST_STATIC;
    
    void Start()
    {
        BirdAnimator = GetComponent<Animator>();

        BIRD = BirdStatic.BirdAni0;
    }
    
    void Update()
    {
        TimeCount += Time.deltaTime;
        
        switch (BIRD)
        {
        //动画1  
            case BirdStatic.BirdAni0:
            {
                if (TimeCount > TimeSwich)
                {
                    // With minTimeSwitch at 0.5, the next stay lasts anywhere from 0.5 to 1.5
                    // seconds.
                    TimeSwich = UnityEngine.Random.Range(minTimeSwitch, 1.5f);//随机下次切换动画的时间
                    // Resetting to zero drops whatever time overshot TimeSwich this frame.
                    TimeCount = 0;
                    if (LAST_STATIC == BirdStatic.BirdAni1)
                    {
                        // Arriving from Ani1 may follow a reversed step, so PlayBack and the
                        // rotation are put back to forward before playing.
                        BirdAnimator.SetFloat("PlayBack",1);//设置为1
                        BirdAnimator.Play("BirdAni",-1);
                        transform.localEulerAngles = new Vector3(0,0,0);
                    }
                    else
                    {
                        BirdAnimator.Play("BirdAni");
                    }

                    BIRD = BirdStatic.BirdAni1;
                    LAST_STATIC = BirdStatic.BirdAni0;
                }
                break;
            }//动画2
            case BirdStatic.BirdAni1:
            {
                
                if(TimeCount>TimeSwich)
                {
                    TimeSwich = UnityEngine.Random.Range(minTimeSwitch, 1.5f);
                    TimeCount = 0;

                    if (LAST_STATIC == BirdStatic.BirdAni0)
                    {
                        // The integer Range excludes 3 and returns 0, 1 or 2, so two times in
                        // three the bird goes on to Ani2 and once in three it reverses to Ani0.
                        if(UnityEngine.Random.Range(0, 3)!=0)
                        {
                            BirdAnimator.Play("BirdAni2",-1);

                            BIRD = BirdStatic.BirdAni2;
                        }
                        else
                        {
                            BirdAnimator.SetFloat("PlayBack", -1);//设置为-1
                            // Starts BirdAni at normalized time 1.5 with PlayBack at -1 and the
                            // bird facing 180 degrees.
                            BirdAnimator.Play("BirdAni",-1,1.5f);
                            transform.localEulerAngles = new Vector3(0, 180, 0);

                            BIRD = BirdStatic.BirdAni0;
                        }
                    }
                    else if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        BirdAnimator.Play("BirdAni",-1,1.5f);
                        BIRD = BirdStatic.BirdAni0;
                    }
                    else
                    {
                        BirdAnimator.SetFloat("PlayBack", 1);//设置为1
                        BirdAnimator.Play("BirdAni2",-1);
                            transform.localEulerAngles = new Vector3(0, 0, 0);

                        BIRD = BirdStatic.BirdAni2;
                    }
                    
                    // Set after every branch, so Ani2 or Ani0 knows it came from Ani1.
                    LAST_STATIC = BirdStatic.BirdAni1;
                }
                break;
            }
            case BirdStatic.BirdAni2:
                    {
                        if (TimeCount > TimeSwich)
                        {
                            TimeCount = 0;//重新初始化计数
                            TimeSwich = UnityEngine.Random.Range(minTimeSwitch, 1.5f);//随机下次切换动画的时间

                            
                            // Coming up from Ani1 gives an even split between advancing to Ani3
                            // and reversing to Ani1.
                            if (LAST_STATIC == BirdStatic.BirdAni1)
                            {
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    BirdAnimator.Play("BirdAni3",-1);
                                    BIRD = BirdStatic.BirdAni3;
                                }
                                else
                                {
                                    BirdAnimator.SetFloat("PlayBack", -1);//设置为-1
                                    BirdAnimator.Play("BirdAni2",-1,1.5f);
                                    transform.localEulerAngles = new Vector3(0, 180, 0);

                                    BIRD = BirdStatic.BirdAni1;
                                }
                            }
                            else if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                BirdAnimator.Play("BirdAni2",-1,1.5f);
                                BIRD = BirdStatic.BirdAni1;
                            }
                            else
                            {
                                BirdAnimator.SetFloat("PlayBack", 1);//设置为1
                                BirdAnimator.Play("BirdAni3",-1);
                                transform.localEulerAngles = new Vector3(0, 0, 0);

                                BIRD = BirdStatic.BirdAni3;
                            }
                            LAST_STATIC = BirdStatic.BirdAni2;//记录上一个动画
                        }
                        break;
                    }
            case BirdStatic.BirdAni3:
                    {
                        if (TimeCount > TimeSwich)
                        {
                            TimeCount = 0;
                            TimeSwich = UnityEngine.Random.Range(minTimeSwitch, 1.5f);
                            BirdAnimator.SetFloat("PlayBack", -1);//设置为-1
                            
                            // The start offset is the interval just drawn plus 0.5, e.g. 0.8 gives
                            // normalized time 1.3.
                            BirdAnimator.Play("BirdAni3",-1,TimeSwich+0.5f);
                            
                            
                            //判断是否进行转头操作
                            if (transform.rotation.y != 180)
                            {
                                transform.localEulerAngles = new Vector3(0, 180, 0);
                            }

                            // Replaces the interval drawn above, so after leaving Ani3 the wait in
                            // Ani2 is 1 to 1.5 seconds whatever minTimeSwitch is.
                            TimeSwich = UnityEngine.Random.Range(1f, 1.5f);
                            // Ani3 has only one exit, always back to Ani2.
                            BIRD = BirdStatic.BirdAni2;
                            
                            
                            LAST_STATIC = BirdStatic.BirdAni3;
                                
                        }
                            
                        break;
                    }
        }

        
        
        
        
    }
        
}
