// Stand-in for the AWS SDK's DynamoDB object-persistence model, over the in-memory tables.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace Amazon.DynamoDBv2.DataModel
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class DynamoDBTableAttribute : Attribute
    {
        public DynamoDBTableAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DynamoDBHashKeyAttribute : Attribute
    {
    }

    public class ScanCondition
    {
    }

    public class AmazonDynamoDBResult<T>
    {
        public T Result { get; set; }
        public Exception Exception { get; set; }
    }

    public delegate void AmazonDynamoDBCallback<T>(AmazonDynamoDBResult<T> result);

    public class DynamoDBContext
    {
        public DynamoDBContext(AmazonDynamoDBClient client)
        {
        }

        /// <summary>
        /// Runs at once and calls back before returning, unlike the SDK, where the load completes
        /// later. A missing key gives an exception here, where the SDK gives a null Result.
        /// </summary>
        public void LoadAsync<T>(object hashKey, AmazonDynamoDBCallback<T> callback)
        {
            var result = new AmazonDynamoDBResult<T>();
            try
            {
                string table = TableOf(typeof(T));
                string json = Tables.Find(table, HashKeyOf(typeof(T)).Name, Tables.KeyText(hashKey));
                if (json == null)
                {
                    throw new KeyNotFoundException("No item with key " + hashKey + " in table " + table);
                }
                result.Result = JsonSerializer.Deserialize<T>(json, Tables.Options);
            }
            catch (Exception e)
            {
                result.Exception = e;
            }
            callback?.Invoke(result);
        }

        /// <summary>
        /// Also completes synchronously, calling back before it returns.
        /// </summary>
        public void SaveAsync<T>(T value, AmazonDynamoDBCallback<T> callback = null)
        {
            var result = new AmazonDynamoDBResult<T> { Result = value };
            try
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                PropertyInfo key = HashKeyOf(typeof(T));
                object keyValue = key.GetValue(value);
                if (keyValue == null)
                {
                    throw new InvalidOperationException("Hash key " + key.Name + " is null");
                }
                string json = JsonSerializer.Serialize(value, Tables.Options);
                Tables.Put(TableOf(typeof(T)), key.Name, Tables.KeyText(keyValue), json);
            }
            catch (Exception e)
            {
                result.Exception = e;
            }
            callback?.Invoke(result);
        }

        /// <summary>
        /// The conditions are ignored, so GetRemainingAsync returns the whole table, unlike the
        /// SDK, which filters the scan by them.
        /// </summary>
        public AsyncSearch<T> ScanAsync<T>(IEnumerable<ScanCondition> conditions)
        {
            return new AsyncSearch<T>();
        }

        internal static string TableOf(Type type)
        {
            var attribute = type.GetCustomAttribute<DynamoDBTableAttribute>(true);
            return attribute != null ? attribute.TableName : type.Name;
        }

        private static PropertyInfo HashKeyOf(Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.IsDefined(typeof(DynamoDBHashKeyAttribute), true))
                {
                    return property;
                }
            }
            throw new InvalidOperationException(type.Name + " has no [DynamoDBHashKey] property");
        }
    }

    public class AsyncSearch<T>
    {
        internal AsyncSearch()
        {
        }

        public void GetRemainingAsync(AmazonDynamoDBCallback<List<T>> callback)
        {
            var result = new AmazonDynamoDBResult<List<T>>();
            try
            {
                var items = new List<T>();
                foreach (string json in Tables.All(DynamoDBContext.TableOf(typeof(T))))
                {
                    items.Add(JsonSerializer.Deserialize<T>(json, Tables.Options));
                }
                result.Result = items;
            }
            catch (Exception e)
            {
                result.Exception = e;
            }
            callback?.Invoke(result);
        }
    }
}
