/*
 * Applies the given players and jersey to the models under playerModels. It passes each tag from
 * modelTags with a colon appended, or an empty string for an empty tag.
 */
using UnityEngine;

public class CinematicAnimationModelStyleSet : MonoBehaviour
{
    public Gender gender;
    public Transform playerModels;
    public string[] modelTags;

    void Start()
    {
    
    }
    
    void Update()
    {
    
    }

    public void SetUpModels(Player[] p, JerseyData jd, bool isUserTm)
    {
        // Player i pairs with tag i, so p must have at least as many entries as modelTags.
        for (int i = 0; i < modelTags.Length; i++)
        {
            if (modelTags[i].Length > 0)
            {
                PlayerModelStyle.instance.UpdatePlayerStyle(playerModels, p[i], jd, isUserTm, modelTags[i] + ":");
            }
            else
            {
                PlayerModelStyle.instance.UpdatePlayerStyle(playerModels, p[i], jd, isUserTm, string.Empty);
            }
        }
    }
}
