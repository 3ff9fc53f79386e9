/*
 * Connects to DynamoDB on Awake and starts two independent loads. The first loads the company with
 * companyId and publishes it through OnCompaniesDataLoaded one frame later. The second loads the
 * whole Users table, picks the current user by userEmail and reports that user to analytics. The
 * results land in static fields that other scripts read directly, so CurrentUser and
 * CurrentCompany are only set once their callbacks have run. Later calls rescan the users for
 * rankings or save the current user or a Rank, and save failures are only logged.
 */
using System.Collections;
using System.Collections.Generic;
using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Loads the company and the users from DynamoDB and saves the user's changes and ranks.
/// </summary>
public class DatabaseManager : MonoBehaviour
{
    public class CompanyEvent : UnityEvent<Company>
    {
    }

    public static DatabaseManager Instance;
    public static User CurrentUser;
    public static Company CurrentCompany;
    public static List<User> UserList = new List<User>();

    public string userEmail;
    public int companyId;

    public CompanyEvent OnCompaniesDataLoaded = new CompanyEvent();
    public UnityEvent OnRankUpdated = new UnityEvent();

    private DynamoDBContext context;

    void Awake()
    {
        Instance = this;

        UnityInitializer.AttachToGameObject(gameObject);
        var client = new AmazonDynamoDBClient("YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY", RegionEndpoint.SAEast1);
        context = new DynamoDBContext(client);

        context.LoadAsync<Company>(companyId, x =>
        {
            if (x.Exception != null)
            {
                Debug.LogError(x.Exception);
                return;
            }
            CurrentCompany = x.Result;
            StartCoroutine(CompanyLoaded());
        });

        ScanUsers(() =>
        {
            // Find gives null when no stored user has userEmail.
            CurrentUser = UserList.Find(u => u.Email == userEmail);
            AnalyticsTracker.CheckInUser(CurrentUser.Email);
            AnalyticsTracker.SetUserName(CurrentUser.Name);
        });
    }

    /// <summary>
    /// Raised a frame later, so the listeners that scripts add in Start hear it.
    /// </summary>
    private IEnumerator CompanyLoaded()
    {
        yield return null;
        OnCompaniesDataLoaded.Invoke(CurrentCompany);
    }

    private void ScanUsers(UnityAction onLoaded)
    {
        context.ScanAsync<User>(new List<ScanCondition>()).GetRemainingAsync(x =>
        {
            if (x.Exception != null)
            {
                Debug.LogError(x.Exception);
                return;
            }
            // The whole list is replaced, and CurrentUser is not picked again here, so a rescan
            // from UpdateRank leaves it as it was.
            UserList = x.Result;
            onLoaded();
        });
    }

    public void UpdateRank()
    {
        // OnRankUpdated fires only after UserList has been replaced; if the scan fails it does not
        // fire at all.
        ScanUsers(OnRankUpdated.Invoke);
    }

    public void SaveNewHighScore(Rank rank)
    {
        context.SaveAsync(rank, LogFailure);
    }

    public void SaveChangesToCurrentUser()
    {
        context.SaveAsync(CurrentUser, LogFailure);
    }

    private void LogFailure<T>(AmazonDynamoDBResult<T> result)
    {
        if (result.Exception != null)
        {
            Debug.LogError(result.Exception);
        }
    }
}
