using System.Collections.Generic;
using Amazon;
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using UnityEngine;
using Amazon.DynamoDBv2;

public class AmazonTests : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // The AWS SDK for Unity needs this attachment before any client call so its async
        // callbacks can run.
        UnityInitializer.AttachToGameObject(this.gameObject);

        var client = new AmazonDynamoDBClient("YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY", RegionEndpoint.SAEast1);
        
        // Logs the Companies table's item count when the request completes, or its failure.
        client.DescribeTableAsync("Companies", delegate (AmazonServiceResult<DescribeTableRequest, DescribeTableResponse> x) {

            if (x.Exception != null) {
                Debug.Log(x.Exception);
                return;
            }
            Debug.Log(x.Response.Table.ItemCount);
        });

        DynamoDBContext context = new DynamoDBContext(client);
        // Loads the Company whose hash key is 0. Every CardText entry must hold a "Title" key, or
        // the dictionary lookup throws.
        context.LoadAsync<Company>(0, delegate (AmazonDynamoDBResult<Company> x) {

            Debug.Log(x.Exception);
            // A failed load or a missing item leaves Result null.
            if (x.Result == null)
                return;
            Debug.Log(x.Result.CardText);
            for (int i = 0; i < x.Result.CardText.Count; i++)
            {
                Dictionary<string, string> dict = x.Result.CardText[i];
                Debug.Log(dict["Title"]);
            }

            Debug.Log(x.Result);
        });

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
