/*
 * A Button that sets its image sprite directly for each selection state. Awake stores the starting
 * sprite as the normal one; after the base transition the state's sprite from spriteState is
 * applied, and a null sprite or a state without a case leaves the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwapperButton : Button {
	
	private Sprite normalSprite;
	
	protected override void Awake(){
		base.Awake();
		this.normalSprite = this.image.sprite;
	}
	
	protected override void DoStateTransition(SelectionState state, bool instant){
		base.DoStateTransition(state, instant);
		Sprite newSprite = null;
	
		switch(state){
			
			case SelectionState.Normal:
				newSprite = this.normalSprite;
			break;
			
			case SelectionState.Highlighted:
				newSprite = this.spriteState.highlightedSprite;
			break;
			
			case SelectionState.Pressed:
				newSprite = this.spriteState.pressedSprite;
			break;
			
			case SelectionState.Disabled:
				newSprite = this.spriteState.disabledSprite;
			break;
		}
	
		if(newSprite != null)
		{
			this.image.sprite = newSprite;
		}
	}
}
