/*
 * Holds a friend's display name, picture and score, and builds a square profile-picture URL from
 * the private id.
 */
using UnityEngine;

public class FacebookFriend {
    public string name;
    public Texture image;
    public int score;
    private string id;

    public FacebookFriend(string _id, string _name, Texture _texture, int _score) {
        name = _name;
        image = _texture;
        score = _score;
        id = _id;
    }

    //Get the Url for the friends profile pic
    public string GetImageUrl() {
        return "http://graph.facebook.com/" + id + "/picture?type=square";
    }
}
