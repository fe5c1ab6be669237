// Stand-in for the escape game's stats endpoint (api.example/escapeCat/insert.php and update.php,
// posted by httpManager): keeps one row of fields per userId and answers in the plain text the
// client reads: "error:insert" when an insert fails, "payDate:yyyy-MM-dd HH:mm:ss" after an update.
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public sealed class StatsEndpoint
    {
        const string NoPayDate = "1000-01-01 00:00:01";
        readonly Dictionary<string, Dictionary<string, string>> rows = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>A new row for a new userId; an empty or taken id fails.</summary>
        public string Insert(IFormCollection form)
        {
            lock (rows)
            {
                string id = form["userId"];
                if (string.IsNullOrEmpty(id) || rows.ContainsKey(id)) return "error:insert";
                rows[id] = Fields(form);
                return "insert:" + id;
            }
        }

        /// <summary>Stores the sent counters on the row and answers the row's payDate.</summary>
        public string Update(IFormCollection form)
        {
            lock (rows)
            {
                string id = form["userId"];
                if (string.IsNullOrEmpty(id)) return "error:update";
                if (!rows.TryGetValue(id, out var row)) rows[id] = row = new Dictionary<string, string>();
                foreach (var field in Fields(form)) row[field.Key] = field.Value;
                // The client cuts 19 characters after "payDate:", so the answer always carries a full date.
                string payDate = row.TryGetValue("payDate", out var d) && d.Length == 19 ? d : NoPayDate;
                return "payDate:" + payDate;
            }
        }

        static Dictionary<string, string> Fields(IFormCollection form)
        {
            var fields = new Dictionary<string, string>();
            foreach (var pair in form) fields[pair.Key] = pair.Value;
            return fields;
        }
    }
}
