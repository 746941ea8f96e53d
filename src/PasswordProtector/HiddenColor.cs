/*
 * Recolors the required Light every frame while the component is enabled. It uses treasureColor
 * when userSecret equals remoteSecret, the starting color when userSecret is empty, and trashColor
 * otherwise. The loop stops once enabled turns false.
 */
using UnityEngine;
using System.Collections;

namespace PasswordProtector {
	
	[RequireComponent(typeof(Light))]
	public class HiddenColor : MonoBehaviour 
	{
		[Header("Treasure or Trash")]
		[SerializeField] private Color treasureColor = Color.cyan;
		[SerializeField] private Color trashColor = Color.red;
		
		[PasswordProtect(true)]
		[SerializeField] private string remoteSecret = "24680";
		[Header("Enter the secret to change light.")]
		[PasswordProtect(false)]
		[SerializeField] private string userSecret = string.Empty;
		
		
		private void OnEnable(){
			StartCoroutine(StartChecking());
		}
		
		private IEnumerator StartChecking() {
			Light light = GetComponent<Light>();
			// Captured when checking starts, so an empty entry restores the color the light had
			// when it was enabled.
			Color rawColor = light.color;
			
			while(enabled) {
				if (userSecret.Equals(remoteSecret))
				{
					light.color = this.treasureColor;
				}
				else if (string.IsNullOrEmpty(userSecret))
				{
					light.color = rawColor;
					
				}
				else
				{
					light.color = this.trashColor;
				}
				yield return null;
			}
		}
	}
}
