using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon.DynamoDBv2;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the host, as a user starts it, with the console captured.
/// </summary>
public class Game
{
    public readonly Session session;
    readonly StringWriter console = new StringWriter();

    public Game(int seed = 7)
    {
        Simulation.Reset();
        AmazonDynamoDBClient.ResetTables();
        AIBehaviour.behaviourList.Clear();
        UnityEngine.Random.InitState(seed);
        Console.SetOut(console);
        session = new Session();
        Run("wait 2");
    }

    public string Log
    {
        get { return console.ToString(); }
    }

    public List<string> Run(params string[] commands)
    {
        return commands.SelectMany(session.Run).ToList();
    }

    public static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>
    /// Takes the person's turn with the move chosen for it, each second, until the vote opens.
    /// </summary>
    public void PlayToVote(Func<string> move = null)
    {
        for (int second = 0; second < 900 && !Active("VotingScreen"); second++)
        {
            if (Active("SuaVez") && !Active("ApostaOverlay"))
                Run(move != null ? move() : (Active("Pagar") ? "click Pagar" : "click Passar"));
            Run("wait 1");
        }
        Assert.True(Active("VotingScreen"), "the hand reached the vote");
    }

    public static Player Person
    {
        get { return Gameplay.Instance.playerList[2]; }
    }
}
