/*
 * A user's championship: one season of matches against league opponents, then a possible playoff.
 * The matches array holds the current round. AnalysisResult rescores it on each GetStatus call
 * until the status is Ended. A win is worth 3 points and a draw 1. Once every match has a result,
 * the user's current league is moved up or down, or a two-match playoff replaces the array and
 * play resumes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Championship
{
    public enum ChampionshipStatus
    {
        Playing, PlayingPlayOff, Ended
    }

    // if player loses his league, then relegation is not occured
    bool RelegationOccured = true;
    
    /// <summary>
    /// Gives this enum its own XML type name, separate from the ResultType nested in Match.
    /// </summary>
    [System.Xml.Serialization.XmlType("ChampionshipResultType")]
    public enum ResultType
    {
        Relegation, Standby, Playoff, Promotion, Champion
    }

    public Match[] matches;

    public int earnedPoint;

    public ResultType champResult;

    public ChampionshipStatus champStatus;

    public Gender gender;

    /// <summary>
    /// Leaves every field at its default, with matches null, until something else fills them.
    /// </summary>
    public Championship()
    { }

    /// <summary>
    /// Creates new championship object
    /// </summary>
    /// <param name="selectedTeam">user selected team</param>
    /// <param name="currentLeague">user playing league</param>
    /// <param name="_gender">gender of the user</param>
    public Championship(Team selectedTeam, LeagueType currentLeague, Gender _gender)
    {
        gender = _gender;

        League l = League.GetLeague(currentLeague, gender);
        List<Team> teams = l.GetTeamForChampionship(selectedTeam);
        // Each opponent fills slots i and i+3, so three opponents give six matches and each team
        // is played twice.
        matches = new Match[6];
        for (int i = 0; i < teams.Count; i++)
        {
            matches[i] = new Match(selectedTeam, teams[i], Match.MatchType.Championship, _gender, true);
            matches[i + 3] = new Match(selectedTeam, teams[i], Match.MatchType.Championship, _gender, true);
        }

        champStatus = ChampionshipStatus.Playing;
    }

    public Match GetNextMatch()
    {
        for (int i = 0; i < matches.Length; i++)
        {
            if (matches[i].matchResult == Match.ResultType.Pending)
                return matches[i];
        }

        return null;
    }

    /// <summary>
    /// Recomputes points and result from scratch on each GetStatus call until the championship has
    /// ended. League changes are applied once, when every match has a result.
    /// </summary>
    void AnalysisResult()
    {
        // Once Ended, the result and league change are final. Later calls change nothing.
        if (champStatus == ChampionshipStatus.Ended)
            return;

        earnedPoint = 0;
        bool allMatchOver = true;
        bool isPlayingPlayOff = false;

        // Read before scoring, because the status may become Ended during this call.
        if (champStatus == ChampionshipStatus.PlayingPlayOff)
            isPlayingPlayOff = true;

        foreach (Match m in matches)
        {
            if (m.matchResult == Match.ResultType.Won)
                earnedPoint += 3;
            else if (m.matchResult == Match.ResultType.Draw)
                earnedPoint += 1;

            if (m.matchResult == Match.ResultType.Pending)
            {
                allMatchOver = false;
            }
        }

        if (allMatchOver)
        {
            champStatus = ChampionshipStatus.Ended;
        }


        // Season thresholds out of at most 18 points. 0 to 7 relegates and 8 to 11 stands by. 12
        // to 14 gives a playoff, or standby in the Major league. 15 or more promotes, or crowns
        // the champion in Major. For example, 4 wins and 2 losses give 12 points and a playoff
        // outside Major.
        if (!isPlayingPlayOff)
        {
            if (earnedPoint <= 7)
                champResult = ResultType.Relegation;
            else if (earnedPoint <= 11)
                champResult = ResultType.Standby;
            else if (earnedPoint <= 14)
            {
                if (GameVariables.currentUser.currentLeague == LeagueType.Major)
                    champResult = ResultType.Standby;
                else
                    champResult = ResultType.Playoff;
            }
            else
            {
                if (GameVariables.currentUser.currentLeague == LeagueType.Major)
                    champResult = ResultType.Champion;
                else
                    champResult = ResultType.Promotion;
            }
        }
        else
        {
            // Playoff rounds have 2 matches, so 6 points at most. A win and a draw (4 points)
            // promote, while a win and a loss (3) stand by.
            if (earnedPoint < 4)
            {
                champResult = ResultType.Standby;
            }
            else
            {
                champResult = ResultType.Promotion;
            }
        }

        // replacing user league
        if (champStatus == ChampionshipStatus.Ended)
        {
            // If GetNextLowerLeague returns the same league, the user is already at the bottom,
            // and HasRelegationOccured then reports false.
            if (champResult == ResultType.Relegation)
            {
                LeagueType _oldLevel = GameVariables.currentUser.currentLeague;

                // relegation congestion
                GameVariables.currentUser.currentLeague = League.GetLeague(GameVariables.currentUser.currentLeague, gender).GetNextLowerLeague();

                // detect if relegation has occured correctly
                if (_oldLevel == GameVariables.currentUser.currentLeague)
                {
                    RelegationOccured = false;
                }
            }
            else if (champResult == ResultType.Standby)
            {

            }
            else if (champResult == ResultType.Playoff)
            {
                // The status goes back to playing, so the next GetStatus scores the new playoff
                // matches instead of ending.
                champStatus = ChampionshipStatus.PlayingPlayOff;

                // creating playoff from the drawn and lost matches

                Match[] newPlayOffMatches = new Match[2];

                int _index = 0;

                // A score of 12 to 14 from six matches always includes at least two draws or
                // losses, so both slots are filled. Only the first two are replayed.
                foreach (Match _m in matches)
                {
                    // draw match
                    if (_m.matchResult == Match.ResultType.Draw)
                    {
                        newPlayOffMatches[_index++] = new Match(_m.userTeam, _m.computerTeam, Match.MatchType.Championship, gender, true);
                    }
                    //lost match
                    else if (_m.matchResult == Match.ResultType.Lost)
                    {
                        newPlayOffMatches[_index++] = new Match(_m.userTeam, _m.computerTeam, Match.MatchType.Championship, gender, true);
                    }

                    if (_index > 1)
                        break;
                }

                // replacing playoff matches
                matches = newPlayOffMatches;

            }
            else
            {
                // When no higher league exists, GetNextHigherLeague returns the same one, and the
                // result becomes Champion instead of Promotion.
                LeagueType currentLeague = League.GetLeague(GameVariables.currentUser.currentLeague, gender).GetNextHigherLeague();
                if (currentLeague == GameVariables.currentUser.currentLeague)
                {
                    champResult = ResultType.Champion;
                }
                GameVariables.currentUser.currentLeague = currentLeague;
            }
        }
    }

    public bool HasRelegationOccured()
    {
        // True only when the last result was Relegation and the league really changed.
        if ((champResult == ResultType.Relegation) && RelegationOccured)
            return true;

        return false;
    }

    public ChampionshipStatus GetStatus()
    {
        // Until the end, calling this also recomputes the result and can change the user's league.
        AnalysisResult();
        return champStatus;
    }

    public ResultType GetResult()
    {
        return champResult;
    }

    public void InputResult(Match m)
    {

    }

    public override string ToString()
    {
        // Writes one line per match in the current round. After a playoff starts, only the playoff
        // matches are listed.
        string _s = string.Empty;

        foreach (Match _m in matches)
        {
            _s += _m.ToString() + "\n";
        }

        return _s;
    }
}
