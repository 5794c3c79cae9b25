/*
 * Data contract holding a name, an age and a sex, each exposed as a property over a private field.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace WebApp
{
    [DataContract]
    public class Person
    {
        private string _Name;
        private int _Age;
        private string _Sex;

        /// <summary>
        /// The explicit member names fix the serialized keys to Name, Age and Sex even if the
        /// properties are renamed.
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [DataMember(Name = "Age")]
        public int Age
        {
            get { return _Age; }
            set { _Age = value; }
        }

        [DataMember(Name = "Sex")]
        public string Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }
    }
}
