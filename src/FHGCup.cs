/*
 * Tracks a seven-day cup for the user's team. The constructor draws teams from five leagues into
 * two pools, with the user's team first in pool A. SaveMatchScore moves the cup on. On days 1–5 it
 * feeds each result to both pools. When day 6 is reached it builds two semifinals from each pool's
 * top two, if the user's team qualified. After the user's semifinal it simulates the other one and
 * builds the final. GetNextMatch and GetMatchListForDay read the same day counter to choose which
 * matches to return.
 */
using UnityEngine;

public class FHGCup {
    public enum CupStatus { 
        GroupMathc,
        SemifinalMatch,
        FinalMatch
    }

    /// <summary>
    /// The result stays Playing until a failure to qualify, a semifinal loss or the final's result
    /// sets Won or Lost.
    /// </summary>
    public enum CupResult {
        Playing,
        Won,
        Lost
    }


    public Pool[] poolCollection;
    public int curDay = 1;

    public CupStatus cupStatus;
    public CupResult cupResult;

    public Match[] semifinalMatch;
    public Match finalMatch;

    public string userTeamName = string.Empty;
    public Gender gender;

    public FHGCup() {

    }

    public FHGCup(Team selectedTeam, Gender _gender) {
        poolCollection = new Pool[2];
        gender = _gender;
        Team[] teamCollectionLeague0 = new Team[4];                     
        Team[] teamCollectionLeague1 = new Team[2];                     
        Team[] teamCollectionLeague2 = new Team[2];
        Team[] teamCollectionLeague3 = new Team[2];
        Team[] teamCollectionLeague4 = new Team[2];

        // Pool A gets the user's team, the first two entries from league 4 and the first entry
        // from each other league, skipping any entry with the user's team name. Pool B takes the
        // remaining entries. For example, if the user's team comes back first from league 3, pool
        // A is the user, two league-4 teams and the first team from leagues 2, 1 and 0.
        teamCollectionLeague0 = GameVariables.GetHockeyLeague(4, gender).GetTeamForWCup(4, selectedTeam);
        teamCollectionLeague1 = GameVariables.GetHockeyLeague(3, gender).GetTeamForWCup(2, selectedTeam);
        teamCollectionLeague2 = GameVariables.GetHockeyLeague(2, gender).GetTeamForWCup(2, selectedTeam);
        teamCollectionLeague3 = GameVariables.GetHockeyLeague(1, gender).GetTeamForWCup(2, selectedTeam);
        teamCollectionLeague4 = GameVariables.GetHockeyLeague(0, gender).GetTeamForWCup(2, selectedTeam);

        Team[] PoolATeam = new Team[6];
        Team[] PoolBTeam = new Team[6];

        int i = 0;
        PoolATeam[i++] = selectedTeam;
        if (teamCollectionLeague0[0].teamName == selectedTeam.teamName) {
            PoolATeam[i++] = teamCollectionLeague0[1];
        }
        else {
            PoolATeam[i++] = teamCollectionLeague0[0];
            PoolATeam[i++] = teamCollectionLeague0[1];
        }
        if (teamCollectionLeague1[0].teamName != selectedTeam.teamName) {
            PoolATeam[i++] = teamCollectionLeague1[0];
        }
        if (teamCollectionLeague2[0].teamName != selectedTeam.teamName) {
            PoolATeam[i++] = teamCollectionLeague2[0];
        }
        if (teamCollectionLeague3[0].teamName != selectedTeam.teamName) {
            PoolATeam[i++] = teamCollectionLeague3[0];
        }
        if (teamCollectionLeague4[0].teamName != selectedTeam.teamName) {
            PoolATeam[i++] = teamCollectionLeague4[0];
        }

        i = 0;
        PoolBTeam[i++] = teamCollectionLeague0[2];
        PoolBTeam[i++] = teamCollectionLeague0[3];
        PoolBTeam[i++] = teamCollectionLeague1[1];
        PoolBTeam[i++] = teamCollectionLeague2[1];
        PoolBTeam[i++] = teamCollectionLeague3[1];
        PoolBTeam[i++] = teamCollectionLeague4[1];


        poolCollection = new Pool[2];
        poolCollection[0] = new Pool(PoolATeam, PoolType.PoolA, _gender);
        poolCollection[1] = new Pool(PoolBTeam, PoolType.PoolB, _gender);
        // The cup's day counter copies pool A's, which InputScore moves forward.
        curDay = poolCollection[0].curDay;
        userTeamName = selectedTeam.teamName;
        cupStatus = CupStatus.GroupMathc;
        cupResult = CupResult.Playing;
    }

    public void SaveMatchScore(Match m) {
        if(curDay < 6) {
            poolCollection[0].InputScore(m);
            poolCollection[1].InputScore(m);
            // Both pools get the same match and are expected to advance together; a mismatch is
            // only logged.
            if(poolCollection[0].curDay != poolCollection[1].curDay) {
                Debug.LogError("Unhandeled exception");
            }
            curDay = poolCollection[0].curDay;
            if(curDay == 6) {
                Team[] poolA_BestTwo = poolCollection[0].GetBestTwoTeams(gender);
                Team[] poolB_BestTwo = poolCollection[1].GetBestTwoTeams(gender);
                // Only pool A's top two are checked, because the constructor always puts the
                // user's team in pool A.
                if(poolA_BestTwo[0].teamName == userTeamName || poolA_BestTwo[1].teamName == userTeamName) {
                    cupStatus = CupStatus.SemifinalMatch;
                    semifinalMatch = new Match[2];
                    // The semifinals cross the pools: first in A plays second in B, and second in
                    // A plays first in B.
                    semifinalMatch[0] = new Match(poolA_BestTwo[0], poolB_BestTwo[1], Match.MatchType.Cup, gender, false);
                    semifinalMatch[1] = new Match(poolA_BestTwo[1], poolB_BestTwo[0], Match.MatchType.Cup, gender, false);
                }
                else {
                    cupResult = CupResult.Lost;
                }
            }
        }
        else if(curDay == 6) {
            // IsSimillarMatch tells which semifinal the user just played. The other one gets a
            // random score, and its higher-scoring side meets the user's semifinal userTeam in the
            // final; a tie goes to that match's computerTeam.
            if(semifinalMatch[0].IsSimillarMatch(m)) {
                semifinalMatch[1].RandomizeScore(false);
                if(semifinalMatch[0].userTeamScore > semifinalMatch[0].computerTeamScore) {
                    Team tempTeam;
                    if(semifinalMatch[1].userTeamScore > semifinalMatch[1].computerTeamScore) {
                        tempTeam = semifinalMatch[1].userTeam;
                    }
                    else {
                        tempTeam = semifinalMatch[1].computerTeam;
                    }
                    finalMatch = new Match(semifinalMatch[0].userTeam, tempTeam, Match.MatchType.Cup, gender, false);
                }
                else {
                    cupResult = CupResult.Lost;
                }
            }
            else {
                semifinalMatch[0].RandomizeScore(false);
                if(semifinalMatch[1].userTeamScore > semifinalMatch[1].computerTeamScore) {
                    Team tempTeam;
                    if(semifinalMatch[0].userTeamScore > semifinalMatch[0].computerTeamScore) {
                        tempTeam = semifinalMatch[0].userTeam;
                    }
                    else {
                        tempTeam = semifinalMatch[0].computerTeam;
                    }
                    finalMatch = new Match(semifinalMatch[1].userTeam, tempTeam, Match.MatchType.Cup, gender, false);
                }
                else {
                    cupResult = CupResult.Lost;
                }
            }
            // Status and day move on even when the user lost the semifinal, and cupResult records
            // the loss.
            cupStatus = CupStatus.FinalMatch;
            curDay++;
        }
        else if(curDay == 7) {
            // Day 7 is the final, and its result decides the cup.
            if(m.matchResult == Match.ResultType.Won) {
                cupResult = CupResult.Won;
            }
            else {
                cupResult = CupResult.Lost;
            }
        }
    }

    public Match GetNextMatch() {
        if(curDay < 6) {
            return poolCollection[0].GetNextMatch(userTeamName);
        }
        else if(curDay == 6) {
            if(semifinalMatch[0].userTeam.teamName == userTeamName) {
                return semifinalMatch[0];
            }
            else {
                return semifinalMatch[1];
            }
        }
        else {
            return finalMatch;
        }
    }

    public Match[] GetMatchListForDay(int day) {
        // Each group day holds three consecutive matches in pool A's list; day 2, for example,
        // returns indices 3, 4 and 5.
        int temp = (day - 1) * 3;
        if (day < 6) {
            return new Match[] { poolCollection[0].poolMatches[temp],
                                 poolCollection[0].poolMatches[temp + 1],
                                 poolCollection[0].poolMatches[temp + 2] };
        }
        else if (day == 6) {
            // Day 6 returns both semifinals; any later day returns the semifinals followed by the
            // final.
            return semifinalMatch;
        }
        else {
            return new Match[] { semifinalMatch[0], semifinalMatch[1], finalMatch };
        }
    }

    public override string ToString()
    {
        return string.Empty;
    }

}
