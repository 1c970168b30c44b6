/*
 * Each time the object is enabled, it asks ServerGiftManager for the shared meal count. It writes
 * the count into the label with a grouping space, sets the sprite fill and swaps the stars at Max.
 * A count of -1 means the request failed, and it is only logged.
 */
using UnityEngine;
public class CreastmasTree:MonoBehaviour{

	public UISprite Current;
	public UILabel Label;
	public UITexture CurrentStar;
	public UITexture WhiteStar;
	public float Max = 100000;
	void Start(){
	}
	void OnEnable(){
		ServerGiftManager.Instance.RequestTreeUpdate((meals) =>
		                                             {
				if(meals == -1)
				{
						Debug.Log("Error");
				}
				else
				{
						char[] digits = meals.ToString().ToCharArray();
						Debug.Log(digits.Length);
						string Mealsstring = string.Empty;
						// The space goes after the digit that ends the leading group: 1234 gives
						// "1 234", 12345 gives "12 345", and any other length puts it after the
						// third digit, so 123456 gives "123 456".
						for(int i =0; i<digits.Length;i++)
						{
								if(digits.Length == 4)
								{
										if(i==0){
												Mealsstring = Mealsstring + digits[i] + " ";
										}
										else{
												Mealsstring+=digits[i];
										}
								}
							
								else 
								{
										if(digits.Length == 5)
										{
												if(i==1){
														Mealsstring = Mealsstring + digits[i] + " ";
												}
												else{
														Mealsstring+=digits[i];
												}
										}
										else{
												if(i==2){
														Mealsstring = Mealsstring + digits[i] + " ";
												}
												else{
														Mealsstring+=digits[i];
												}
										}
							
								}
						}
						
						Label.text = string.Format ("Just nu har vi tillsammans \u0003donerat {0} måltider", Mealsstring); 
						// The fill shrinks as meals grow: with Max at 100000 and 25000 meals it is
						// 0.75, and counts above Max compute a negative value.
						Current.fillAmount = 1/Max * (Max-meals);
						Debug.Log (meals+ Current.fillAmount);
						// The stars swap once meals reach Max.
						if(meals >= Max)
						{
								CurrentStar.gameObject.SetActive(false);
								WhiteStar.gameObject.SetActive(true);
						}
				}

		});
	}


}
