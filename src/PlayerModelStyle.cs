/*
 * Applies a player's look to a rigged model: hair style and colour, skin texture and, when jersey
 * data is given, kit textures. Awake stores the component in a static field for other code to
 * reach. UpdatePlayerStyle walks the bone hierarchy down to the head and hides every hair mesh. It
 * then shows the one mesh chosen by hair style and gender, and sets textures on named mesh parts,
 * whose names differ between male and female models. The modeltag string is prefixed to most node
 * names in these paths.
 */
using UnityEngine;

public class PlayerModelStyle : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several instances exist, the last one to wake is kept.
	/// </summary>
	public static PlayerModelStyle instance;

	/// <summary>
	/// Indexed by player.hairColor in every hair branch, so that value must be within the array.
	/// </summary>
	public Color[] hairColors;

	/// <summary>
	/// Indexed by player.skinColor for male models; skinTextures_Female takes the same index for
	/// female models.
	/// </summary>
	public Texture[] skinTextures;

	public Texture[] skinTextures_Female;

	public Material hairMat;

	private void Awake()
	{
		PlayerModelStyle.instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void UpdatePlayerStyle(Transform geometry, Player player, JerseyData jd, bool isUserTm, string modeltag = "")
	{
		// Each bone segment carries the modeltag prefix; with an empty tag the path is plain
		// mixamorig:Hips down to mixamorig:Head. A missing node returns null and the next
		// FindChild call throws.
		Transform transform = geometry.FindChild(string.Format("{0}mixamorig:Hips/{0}mixamorig:Spine/{0}mixamorig:Spine1/{0}mixamorig:Spine2/{0}mixamorig:Neck/{0}mixamorig:Head", modeltag));
		Transform transform2 = transform.FindChild("Hairs");
		// All hair is hidden first so that only the style chosen below stays visible. When no
		// branch matches, such as a male with style 4 or any style above 4, the head stays bare.
		foreach (Transform transform3 in transform2)
		{
			transform3.gameObject.SetActive(false);
		}
		// Male hair paths carry no modeltag and female paths do. Female styles 0, 3 and 4 all show
		// the same Beni mesh.
		if (player.hairStyle == 0)
		{
			if (player.gender == Gender.Male)
			{
				Transform transform4 = transform.FindChild("Hairs/Hair1 Standard");
				transform4.gameObject.SetActive(true);
				transform4.GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
			else
			{
				Transform transform4 = transform.FindChild(string.Format("Hairs/{0}Beni", modeltag));
				transform4.gameObject.SetActive(true);
				transform4.GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
		}
		else if (player.hairStyle == 1)
		{
			if (player.gender == Gender.Male)
			{
				Transform transform4 = transform.FindChild("Hairs/Hair2 PonyTale");
				transform4.gameObject.SetActive(true);
				// The pony tail is coloured on two child meshes rather than on its root node.
				transform.FindChild("Hairs/Hair2 PonyTale/group2/pasted__polySurface2/pasted__polySurface3").GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
				transform.FindChild("Hairs/Hair2 PonyTale/group3/pasted__pTorus1").GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
			else
			{
				Transform transform4 = transform.FindChild(string.Format("Hairs/{0}Boro_Khopa", modeltag));
				transform4.gameObject.SetActive(true);
				transform4.GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
		}
		else if (player.hairStyle == 2)
		{
			if (player.gender == Gender.Male)
			{
				Transform transform4 = transform.FindChild("Hairs/Hair3 Fancy");
				transform4.gameObject.SetActive(true);
				transform4.GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
			else
			{
				Transform transform4 = transform.FindChild(string.Format("Hairs/{0}Choto_khopa", modeltag));
				transform4.gameObject.SetActive(true);
				transform4.GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
		}
		else if (player.hairStyle == 3)
		{
			if (player.gender == Gender.Male)
			{
				Transform transform4 = transform.FindChild("Hairs/Hair4 Long");
				transform4.gameObject.SetActive(true);
				// Only the child plane is coloured for this style, not the root of the long hair.
				transform.FindChild("Hairs/Hair4 Long/pasted__pPlane8").GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
			else
			{
				Transform transform4 = transform.FindChild(string.Format("Hairs/{0}Beni", modeltag));
				transform4.gameObject.SetActive(true);
				transform4.GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
		}
		else if (player.hairStyle == 4)
		{
			if (player.gender != Gender.Male)
			{
				Transform transform4 = transform.FindChild(string.Format("Hairs/{0}Beni", modeltag));
				transform4.gameObject.SetActive(true);
				transform4.GetComponent<Renderer>().material.color = this.hairColors[player.hairColor];
			}
		}
		// Male models take the skin texture in material slot 0 of five body parts; female models
		// have a single body mesh.
		if (player.gender == Gender.Male)
		{
			GameObject gameObject = geometry.FindChild(string.Format("{0}PlayerMesh/{0}polySurface26", modeltag)).gameObject;
			gameObject.GetComponent<Renderer>().materials[0].mainTexture = this.skinTextures[player.skinColor];
			gameObject = geometry.FindChild(string.Format("{0}PlayerMesh/{0}polySurface27", modeltag)).gameObject;
			gameObject.GetComponent<Renderer>().materials[0].mainTexture = this.skinTextures[player.skinColor];
			gameObject = geometry.FindChild(string.Format("{0}PlayerMesh/{0}polySurface28", modeltag)).gameObject;
			gameObject.GetComponent<Renderer>().materials[0].mainTexture = this.skinTextures[player.skinColor];
			gameObject = geometry.FindChild(string.Format("{0}PlayerMesh/{0}polySurface29", modeltag)).gameObject;
			gameObject.GetComponent<Renderer>().materials[0].mainTexture = this.skinTextures[player.skinColor];
			gameObject = geometry.FindChild(string.Format("{0}PlayerMesh/{0}polySurface30", modeltag)).gameObject;
			gameObject.GetComponent<Renderer>().materials[0].mainTexture = this.skinTextures[player.skinColor];
		}
		else
		{
			GameObject gameObject2 = geometry.FindChild(string.Format("{0}polySurface10", modeltag)).gameObject;
			gameObject2.GetComponent<Renderer>().materials[0].mainTexture = this.skinTextures_Female[player.skinColor];
		}
		// Without jersey data only hair and skin change.
		if (jd == null)
		{
			return;
		}
		// True selects the first kit set (tShirt1, shortz1, socks1) and false selects the second.
		// The user team wears the first set at home and the second away.
		bool flag = GameVariables.onlineMatch.matchLocation == Match.MatchLocation.Home;
		// The other team starts with the opposite set and switches back if that set would clash
		// with a user colour. Example: in a home match the opponent gets false, but if the user's
		// home colour equals the opponent's abroad colour it flips to true and wears its first
		// set.
		if (!isUserTm)
		{
			flag = !flag;
			if (!flag)
			{
				if (GameVariables.onlineMatch.userJersey.homeColor == GameVariables.onlineMatch.computerJersey.abroadColor)
				{
					flag = !flag;
				}
			}
			else if (GameVariables.onlineMatch.userJersey.abroadColor == GameVariables.onlineMatch.computerJersey.homeColor)
			{
				flag = !flag;
			}
		}
		if (player.gender == Gender.Male)
		{
			GameObject gameObject3 = geometry.FindChild(string.Format("{0}PlayerMesh/{0}polySurface22", modeltag)).gameObject;
			gameObject3.GetComponent<Renderer>().materials[0].mainTexture = ((!flag) ? jd.tShirt2 : jd.tShirt1);
			gameObject3 = geometry.FindChild(string.Format("{0}PlayerMesh/{0}polySurface23", modeltag)).gameObject;
			gameObject3.GetComponent<Renderer>().materials[0].mainTexture = ((!flag) ? jd.shortz2 : jd.shortz1);
			gameObject3 = geometry.FindChild(string.Format("{0}PlayerMesh/{0}polySurface28", modeltag)).gameObject;
			// Socks use the second material of polySurface28; its first material received the skin
			// texture above.
			gameObject3.GetComponent<Renderer>().materials[1].mainTexture = ((!flag) ? jd.socks2 : jd.socks1);
		}
		else
		{
			GameObject gameObject4 = geometry.FindChild(string.Format("{0}polySurface10", modeltag)).gameObject;
			// Female models take only the shirt, in slot 1 of the same mesh that got skin in slot
			// 0.
			gameObject4.GetComponent<Renderer>().materials[1].mainTexture = ((!flag) ? jd.tShirt2 : jd.tShirt1);
		}
	}
}
