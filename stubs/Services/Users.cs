// Stands in for the customers database behind the web services: the users file, one
// "user;password;IDCustomer;IDMulti" a line, '#' lines are comments.
using System.Collections.Generic;
using System.IO;

namespace ServicesStandIn
{
    public class User
    {
        public string Name;
        public string Password;
        public uint IDCustomer;
        public string IDMulti;
    }

    public static class Users
    {
        public static List<User> Load(string file)
        {
            var users = new List<User>();
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split(';');
                users.Add(new User { Name = f[0].Trim(), Password = f[1], IDCustomer = uint.Parse(f[2].Trim()), IDMulti = f[3].Trim() });
            }
            return users;
        }
    }
}
