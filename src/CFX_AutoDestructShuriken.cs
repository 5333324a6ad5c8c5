/*
 * Every half second checks whether its particle system or any child system is still alive; when
 * none are, deactivates or destroys its GameObject.
 */
using UnityEngine;
using System.Collections;

//需求挂载ParticleSystem组件的对象
[RequireComponent (typeof (ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	// 判断是否只把物体失效
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");//在协程CheckIfAlive中执行
	}
	
	//执行当前物体的销毁操作。。
	IEnumerator CheckIfAlive ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);//WaitForSeconds()设置时间。
			if(!GetComponent<ParticleSystem>().IsAlive(true))//如果粒子实例已经消亡
			{
				if(OnlyDeactivate)
				{
					gameObject.SetActive(false);//使物体失效
				}	
				else
				{
					Destroy(gameObject);//直接摧毁当前对象
				}
				// Ends the loop; OnEnable starts a fresh check if the object is reactivated.
				break;
			}
		}
	}
}
