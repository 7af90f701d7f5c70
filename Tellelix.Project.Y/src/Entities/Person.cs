/*
 * Person holds a given name and a name that can be changed after construction. TryParse reads them
 * from comma-separated text, while ToString joins them with a space.
 */
namespace Tellelix.Project.Y.Folder.Entities
{
    public class Person
    {
        public Person(string strGivenName, string strName)
        {
            this.Name = strName;
            this.GivenName = strGivenName;
        }

        public string Name { get; set; }
        public string GivenName { get; set; }

        public static bool TryParse(string strIn, out Person oPerson)
        {
            // The out value is never null; on failure the caller gets a Person with both names
            // empty.
            oPerson = new Person("", "");

            // Only the first two parts are used: "Alex, Sample" gives "Alex" and "Sample" and
            // returns true, "a,b,c" drops "c", and "Alex" returns false.
            var strSplits = strIn.Split(',');
            if (strSplits.Length > 1)
            {
                oPerson.GivenName = strSplits[0].Trim();
                oPerson.Name = strSplits[1].Trim();
            }

            return strSplits.Length > 1;
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", this.GivenName, this.Name);
        }
    }
}
