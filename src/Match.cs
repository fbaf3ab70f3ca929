/*
 * Holds one fixture between the user's team and the computer's team, with scores, result, type,
 * gender and location, in a form XmlSerializer can store. Only names and plain values are
 * serialized. The Team objects are rebuilt on demand from the names and gender, and flag sprites
 * and jerseys are filled by LoadImageResource. RandomizeScore and ResetMatchData overwrite the
 * scores and result.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class Match {
    public int userTeamScore;
    public int computerTeamScore;
    public Match.ResultType matchResult;
    public Match.MatchType matchType;
    public string userTeamName;
    public string computerTeamName;
    public Gender gender;
    public Match.MatchLocation matchLocation;
    public TeamFormation formation;
    /// <summary>
    /// Runtime-only objects are left out of the XML. After loading they are null until the team
    /// getters or LoadImageResource fill them.
    /// </summary>
    [XmlIgnoreAttribute]
    private Team p_userTeam;
    [XmlIgnoreAttribute]
    private Team p_computerTeam;
    [XmlIgnoreAttribute]
    public Sprite userTmFlag;
    [XmlIgnoreAttribute]
    public Sprite computerTmFlag;
    [XmlIgnoreAttribute]
    public JerseyData userJersey;
    [XmlIgnoreAttribute]
    public JerseyData computerJersey;
    public bool isDrawPossible = true;

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to create the object when reading.
    /// </summary>
    public Match() {
    }

    public Match(Team u_team, Team c_team, Match.MatchType m_type,
        Gender _gender, bool _isDrawPossible = true) {
        userTeam = u_team;
        computerTeam = c_team;
        // The names are what gets saved, and the team getters rely on them to find the Team again
        // after loading.
        userTeamName = u_team.teamName; computerTeamName = c_team.teamName;
        matchResult = Match.ResultType.Pending;
        matchType = m_type;
        isDrawPossible = _isDrawPossible;
        gender = _gender;
    }

    [XmlIgnoreAttribute]
    public Team userTeam {
        get {
            // Resolved through Team.GetTeam with the saved name and gender, then cached. If that
            // returns null, the lookup is tried again on the next read.
            if (p_userTeam == null) {
                p_userTeam =
                    Team.GetTeam(userTeamName, gender);
            }

            return p_userTeam;
        }
        set {
            p_userTeam = value;
        }
    }

    [XmlIgnoreAttribute]
    public Team computerTeam {
        get {
            if (p_computerTeam == null) {
                p_computerTeam =
                    Team.GetTeam(computerTeamName, gender);
            }

            return p_computerTeam;
        }
        set {
            p_computerTeam = value;
        }
    }

    public enum ResultType {
        Pending,
        Won,
        Lost,
        Draw,
        BotTeams
    }

    public enum MatchType {
        Friendly,
        Championship,
        Cup,
        TkTrophy,
        PenaltyShootout
    }

    public void ResetMatchData() {
        userTeamScore = 0;
        computerTeamScore = 0;
        matchResult = Match.ResultType.Pending;
    }

    /// <summary>
    /// Call before using the sprite or jersey fields. Jerseys go through the team getters, so this
    /// also resolves both Team objects.
    /// </summary>
    public void LoadImageResource() {
        userTmFlag = FlagContainer.instance.GetFlagByName(userTeamName);
        computerTmFlag = FlagContainer.instance.GetFlagByName(computerTeamName);

        userJersey = JerseyCollection.instance.GetJerseyCollection(userTeam.teamName, userTeam.gender);
        computerJersey = JerseyCollection.instance.GetJerseyCollection(computerTeam.teamName, computerTeam.gender);
    }

    /// <summary>
    /// Sides matter: user is compared only with user and computer only with computer, using Team's
    /// == operator. A match with the teams swapped is therefore not similar.
    /// </summary>
    public bool IsSimillarMatch(Match m) {
        return (
            userTeam == m.userTeam
            &&
            computerTeam == m.computerTeam
        );
    }

    public void RandomizeScore(bool drawPossible) {
        // Random.Range with int bounds excludes the upper bound, so each score is 0 to 5.
        userTeamScore = (Random.Range(0, 6));
        computerTeamScore = (Random.Range(0, 6));

        // When a draw is not allowed, both scores are drawn again, repeatedly, until they differ.
        // For example, 2-2 is rerolled and 3-1 is kept.
        if (!drawPossible) {
            do {
                userTeamScore = (Random.Range(0, 6));
                computerTeamScore = (Random.Range(0, 6));
            } while (userTeamScore == computerTeamScore);
        }

        // The result is set to BotTeams whatever the scores are; Won, Lost or Draw is not derived
        // here.
        matchResult = ResultType.BotTeams;
    }

    public override string ToString() {
        return string.Format("{0} vs {1}. Result {2}. {3}-{4}", userTeam.teamName, computerTeam.teamName, matchResult.ToString(), userTeamScore.ToString(), computerTeamScore.ToString());
    }


    public enum MatchLocation {
        Home,
        Abroad
    }
}
