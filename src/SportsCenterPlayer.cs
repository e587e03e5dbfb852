using UnityEngine;

// An athlete's model shown in the menus, playing its animations.
public class SportsCenterPlayer : MonoBehaviour
{
	public void PlayAnim(string i_Anim, WrapMode i_Mode)
	{
		Animation animation = GetComponentInChildren<Animation>();
		if (animation != null)
		{
			animation[i_Anim].wrapMode = i_Mode;
			animation.Play(i_Anim);
		}
	}
}
