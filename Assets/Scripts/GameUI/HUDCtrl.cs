/*
 * Updates the in-game HUD every frame with the score, stars and diamonds, and picks the portrait
 * for the current character at start.
 */
using UnityEngine;

/// <summary>
/// attach this to HUD object
/// </summary>
public class HUDCtrl : MonoBehaviour
{
	public UILabel label_Score;
	public UILabel label_StarCount;
	public UILabel label_DiamondCount;
	public UISprite sprt_Photo;

	private PlayerProperty m_PlayerProperty;
	
	private void Start()
	{
		m_PlayerProperty = GameObject.FindWithTag("Player").GetComponent<PlayerProperty>();
		ChoosePhoto(UserProperty.getInstance().CurCharacterID);
	}

    private void LateUpdate()
	{
		if (m_PlayerProperty != null)
		{
            // Eases the shown score toward the real one by a fraction of deltaTime per frame and
            // rounds up: from 100 toward 200 with a 0.02 s frame, Lerp gives 102. label_Score must
            // start as an integer string.
            int currScore = Mathf.CeilToInt(Mathf.Lerp(int.Parse(label_Score.text), m_PlayerProperty.GetCurrScore() , 1.0F * Time.deltaTime));
            label_Score.text = currScore.ToString();
			label_StarCount.text = m_PlayerProperty.StarCount.ToString();
			label_DiamondCount.text = UserProperty.getInstance().DiamondCount.ToString();
		}
    }
    
     void ChoosePhoto(EPropCharacter id)
     {
		string tsprt_Photo = "photo_";
        if(id == EPropCharacter.Susan){
            sprt_Photo.spriteName = tsprt_Photo + "Susan";
		}else if(id == EPropCharacter.IdeaMore){
            sprt_Photo.spriteName = tsprt_Photo + "IdeaMore";
		}else if(id == EPropCharacter.SnowWhite){
            sprt_Photo.spriteName = tsprt_Photo + "SnowWhite";
			
		}
         
     }
}
