/*
 * Carries the two finalists' names, avatar ids, card lists and a training flag into
 * VotingScreen.ReceiveData.
 */
using System.Collections.Generic;
using UnityEngine;

public class VotingTransitionData : ScreenTransitionData
{
    public string winnerName;

    public string runnerName;

    public int winnerAvatar;

    public int runnerAvatar;

    public bool training;

    public List<Card> winnerCards = new List<Card>();

    public List<Card> runnerCards = new List<Card>();
}
