/*
 * WCF service that returns paged person data from fixed test lists, wrapped in the generic Query
 * contract that carries one page of results and a total count. GetPersonList picks a list only by
 * the parity of pageIndex; a and pageSize are not read, and RecordCount is always 100 whichever
 * list is returned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace WebApp
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(Namespace = "")]
    public class PersonService
    {
        [OperationContract]
        public Query<Person> GetPersonList(int a, int pageIndex, int pageSize)
        {
            // Even indexes, including 0 and negatives such as -2, take this branch. An odd index
            // such as 3 or -3 gives a remainder of 1 or -1 and falls to the else branch.
            if (pageIndex % 2 == 0)
            {
                // Each branch returns five people, so a page holds five entries regardless of
                // pageSize.
                return new Query<Person>()
                {
                    RecordCount = 100,
                    SearchResult = new List<Person>() { 
                 new Person(){
                 Name="alice",
                 Age=25,
                 Sex="女"},
                 new Person(){
                 Name="bob",
                 Age=29,
                 Sex="男"},
                 new Person(){
                 Name="carl",
                 Age=30,
                 Sex="男"},
                 new Person(){
                 Name="dave",
                 Age=30,
                 Sex="男"},
                 new Person(){
                 Name="erin",
                 Age=25,
                 Sex="女"}}
                };
            }
            else
            {
                return new Query<Person>()
                {
                    RecordCount = 100,
                    SearchResult = new List<Person>() { 
                 new Person(){
                 Name="fiona",
                 Age=29,
                 Sex="女"},
                 new Person(){
                 Name="grace",
                 Age=29,
                 Sex="女"},
                 new Person(){
                 Name="henry",
                 Age=28,
                 Sex="男"},
                 new Person(){
                 Name="ian",
                 Age=30,
                 Sex="男"},
                 new Person(){
                 Name="julia",
                 Age=28,
                 Sex="女"}}
                };
            }
        }
    }


    /// <summary>
    /// Generic result envelope whose explicit DataMember names keep the serialized keys
    /// SearchResult and RecordCount stable.
    /// </summary>
    [DataContract]
    public class Query<T>
    {
        private IList<T> _SearchResult;
        private int _RecordCount;

        [DataMember(Name = "SearchResult")]
        public IList<T> SearchResult
        {
            get { return _SearchResult; }
            set { _SearchResult = value; }
        }

        [DataMember(Name = "RecordCount")]
        public int RecordCount
        {
            get { return _RecordCount; }
            set { _RecordCount = value; }
        }
    } 
}
