// Stand-in for the AWS SDK's DynamoDB client: in-memory tables seeded from <TableName>.json files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;

namespace Amazon.DynamoDBv2
{
    public class AmazonDynamoDBClient
    {
        // Credentials and region are ignored: every client shares the same in-memory tables.
        public AmazonDynamoDBClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region)
        {
        }

        public void DescribeTableAsync(string tableName, AmazonServiceCallback<DescribeTableRequest, DescribeTableResponse> callback)
        {
            var result = new AmazonServiceResult<DescribeTableRequest, DescribeTableResponse>();
            result.Request = new DescribeTableRequest { TableName = tableName };
            try
            {
                long count = Tables.Count(tableName);
                // ItemCount here is the exact current count, while DynamoDB only refreshes it
                // about every six hours.
                result.Response = new DescribeTableResponse
                {
                    Table = new TableDescription { TableName = tableName, ItemCount = count }
                };
            }
            catch (Exception e)
            {
                result.Exception = e;
            }
            // The callback runs before this method returns, on the caller's thread, while the SDK
            // completes the request asynchronously and calls back later.
            callback?.Invoke(result);
        }

        /// <summary>
        /// Stand-in only: drops every in-memory table so each is seeded again from its file on next use.
        /// </summary>
        public static void ResetTables()
        {
            Tables.Reset();
        }
    }

    /// <summary>
    /// The tables: each an ordered list of items stored as JSON text, so readers always get fresh copies.
    /// </summary>
    internal static class Tables
    {
        private static readonly object gate = new object();
        private static readonly Dictionary<string, List<string>> tables = new Dictionary<string, List<string>>();

        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static string DataFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("GAME_DATA");
                return string.IsNullOrEmpty(folder) ? Path.Combine(AppContext.BaseDirectory, "data") : folder;
            }
        }

        public static void Reset()
        {
            lock (gate)
            {
                tables.Clear();
            }
        }

        public static long Count(string tableName)
        {
            lock (gate)
            {
                return Open(tableName).Count;
            }
        }

        public static List<string> All(string tableName)
        {
            lock (gate)
            {
                return new List<string>(Open(tableName));
            }
        }

        /// <summary>
        /// The item whose keyName property has the text keyText, or null.
        /// </summary>
        public static string Find(string tableName, string keyName, string keyText)
        {
            lock (gate)
            {
                List<string> items = Open(tableName);
                int index = IndexOf(items, keyName, keyText);
                return index < 0 ? null : items[index];
            }
        }

        /// <summary>
        /// Inserts or replaces by key; a table with no file is created empty.
        /// </summary>
        public static void Put(string tableName, string keyName, string keyText, string json)
        {
            lock (gate)
            {
                List<string> items;
                if (!tables.TryGetValue(tableName, out items))
                {
                    items = Seed(tableName) ?? new List<string>();
                    tables[tableName] = items;
                }
                int index = IndexOf(items, keyName, keyText);
                if (index < 0)
                {
                    items.Add(json);
                }
                else
                {
                    items[index] = json;
                }
            }
        }

        /// <summary>
        /// The key's value as text, so the number 0 and the string "0" match.
        /// </summary>
        public static string KeyText(object key)
        {
            return Convert.ToString(key, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static List<string> Open(string tableName)
        {
            List<string> items;
            if (!tables.TryGetValue(tableName, out items))
            {
                items = Seed(tableName);
                if (items == null)
                {
                    // The service reports a missing table as a ResourceNotFoundException, but this
                    // stub throws an InvalidOperationException with a similar message.
                    throw new InvalidOperationException("Requested resource not found: Table: " + tableName + " not found");
                }
                tables[tableName] = items;
            }
            return items;
        }

        private static List<string> Seed(string tableName)
        {
            string path = Path.Combine(DataFolder, tableName + ".json");
            if (!File.Exists(path))
            {
                return null;
            }
            var items = new List<string>();
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonElement item in doc.RootElement.EnumerateArray())
                {
                    items.Add(item.GetRawText());
                }
            }
            return items;
        }

        private static int IndexOf(List<string> items, string keyName, string keyText)
        {
            for (int i = 0; i < items.Count; i++)
            {
                using (JsonDocument doc = JsonDocument.Parse(items[i]))
                {
                    JsonElement key;
                    if (doc.RootElement.ValueKind == JsonValueKind.Object
                        && doc.RootElement.TryGetProperty(keyName, out key)
                        && (key.ValueKind == JsonValueKind.String ? key.GetString() : key.GetRawText()) == keyText)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}

namespace Amazon.DynamoDBv2.Model
{
    public class DescribeTableRequest
    {
        public string TableName { get; set; }
    }

    public class DescribeTableResponse
    {
        public TableDescription Table { get; set; }
    }

    public class TableDescription
    {
        public string TableName { get; set; }
        public long ItemCount { get; set; }
    }
}
