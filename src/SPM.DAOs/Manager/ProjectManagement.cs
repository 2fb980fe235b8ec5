/*
 * Reads and writes PROJECT rows through one LINQ to SQL context, and scores how far a project's
 * abstract overlaps other projects' abstracts. Check diffs the new abstract word by word against
 * each listed abstract with DiffPlex. Generate flattens each diff into lines prefixed with a
 * change symbol. GenerateSeq turns those lines into coloured HTML and appends the three word
 * counts as trailing text, which Check parses back to compute a percentage. Check then stores the
 * result, marks the project checked, and QuickSort orders the parallel result arrays by
 * percentage.
 */
using SPM.DAOs.IManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using SPM.Entities;
using System.Data.Linq;
using DiffPlex.Model;
using DiffPlex;
using DiffPlex.DiffBuilder.Model;

namespace SPM.DAOs.Manager
{
    public class ProjectManagement:IProjectManagement
    {
        /// <summary>
        /// Every method shares this one context, so entities returned by earlier queries stay
        /// tracked. Any later SubmitChanges, including those inside Check, persists edits made to
        /// them.
        /// </summary>
        SPMDataClassDataContext ctx = new SPMDataClassDataContext();    

        /// <summary>
        /// These counters are scratch state for Check. GenerateSeq has parameters with the same
        /// names that shadow these fields, so its increments reach them only through the count
        /// suffix that Check parses back.
        /// </summary>
        public int sameWords = 0;
        public int deletedWords = 0;
        public int addedWords = 0;
        /// <summary>
        /// Each symbol is one character prefixed to every line Generate produces, which is why
        /// consumers strip it with Substring(1).
        /// </summary>
        private const string NoChangeSymbol = "=";
        private const string InsertSymbol = "+";
        private const string DeleteSymbol = "-";

        /// <summary>
        /// SplitWords blanks out these strings. Entries padded with spaces only match a word
        /// standing between spaces, while the capitalised entries carry a trailing space or none so
        /// they can match at the start of text.
        /// </summary>
        private string[] words = { " a ", " is ", "The", " the ", " in ", " on ", " am ", " are ", " was ", " were ", " of ", "A ", " and ", " with ", " as ", "As ", " or " };
    
        /// <summary>
        /// The query is materialised with ToList, so callers get a fixed list rather than a query
        /// that re-runs against the context.
        /// </summary>
        public IEnumerable<PROJECT> GetAllProjectPublish()
        {
            return (from p in ctx.PROJECTs
                    where p.PUBLISHED_STATUS == 1
                    select p).ToList();
        }

        /// <summary>
        /// Any status value other than 1 counts as unpublished here.
        /// </summary>
        public IEnumerable<PROJECT> GetAllProjectUnPublish()
        {
            return (from p in ctx.PROJECTs
                    where p.PUBLISHED_STATUS != 1
                    select p).ToList();
        }

        /// <summary>
        /// Returns null when no project has the id, and throws if more than one row matches.
        /// </summary>
        public PROJECT GetById(int id)
        {
            return (from p in ctx.PROJECTs
                    where p.PROJECT_ID == id
                    select p).SingleOrDefault();
        }

        /// <summary>
        /// The insert is submitted immediately, together with any other pending changes on ctx.
        /// </summary>
        public void Add(PROJECT pro)
        {
            ctx.PROJECTs.InsertOnSubmit(pro);
            ctx.SubmitChanges();
        }

        /// <summary>
        /// Single throws InvalidOperationException when no project has the id, so nothing is
        /// deleted in that case.
        /// </summary>
        public void Delete(long projectId)
        {
            var p = (from u in ctx.PROJECTs
                     where u.PROJECT_ID == projectId
                     select u).Single();
            ctx.PROJECTs.DeleteOnSubmit(p);
            ctx.SubmitChanges();
        }

        /// <summary>
        /// Updates every row the query yields and then submits. SubmitChanges still runs when
        /// nothing matched.
        /// </summary>
        public void EditStatus(int id, int statuspublished)
        {
            var p = from b in ctx.PROJECTs
                    where b.PROJECT_ID == id
                    select b;

            foreach (PROJECT u in p)
            {                
                u.PROJECT_ID = id;
                u.PUBLISHED_STATUS = statuspublished;
            }
            ctx.SubmitChanges();
        }

        public IEnumerable<PROJECT> GetAll()
        {
            return (from p in ctx.PROJECTs
                    select p).ToList();
        }

        /// <summary>
        /// ID is compared to the project's USER_ID, so it is a user id. Because of the join, a user
        /// who owns no project yields null.
        /// </summary>
        public string GetFullNameByID(int ID)
        {
            var fullname = (from u in ctx.USERs
                            join p in ctx.PROJECTs on u.USER_ID equals p.USER_ID
                            where p.USER_ID == ID
                            select u.FULL_NAME).FirstOrDefault();
            return fullname;
        }

        public string GetPhoneByUserID(int ID)
        {
            var phone = (from u in ctx.USERs
                         join p in ctx.PROJECTs on u.USER_ID equals p.USER_ID
                         where p.USER_ID == ID
                         select u.PHONE_NUMBER).FirstOrDefault();
            return phone;
        }

        /// <summary>
        /// ID is a status id, and the join returns a name only if some project uses that status.
        /// Otherwise the result is null.
        /// </summary>
        public string GetStatusByID(int ID)
        {
            var status = (from u in ctx.STATUS
                          join p in ctx.PROJECTs on u.STATUS_ID equals p.STATUS_ID
                          where p.STATUS_ID == ID 
                          select u.STATUS_NAME).FirstOrDefault();
            return status;
        }

        /// <summary>
        /// ID is a project type id; as with the other lookups, the result is null unless some
        /// project references it.
        /// </summary>
        public string GetProjectTypeByID(int ID)
        {
            var type = (from u in ctx.PROJECT_TYPEs
                        join p in ctx.PROJECTs on u.PROJECT_TYPE_ID equals p.PROJECT_TYPE_ID
                        where p.PROJECT_TYPE_ID == ID
                        select u.PROJECT_TYPE_NAME).FirstOrDefault();
            return type;
        }

        /// <summary>
        /// ID is a deadline id, and the description is returned only when a project references that
        /// deadline.
        /// </summary>
        public string GetDescriptionDeadlineByID(int ID)
        {
            var des = (from u in ctx.DEADLINEs
                       join p in ctx.PROJECTs on u.DEADLINE_ID equals p.DEADLINE_ID
                       where p.DEADLINE_ID == ID
                       select u.DESCRIPTION).FirstOrDefault();
            return des;
        }

        /// <summary>
        /// Loads every project and filters in memory with a case-insensitive substring test. An
        /// empty search string matches every name.
        /// </summary>
        public IEnumerable<PROJECT> Find(string projectNameContain)
        {
            List<PROJECT> listProject = GetAll().ToList();
            List<PROJECT> listResult = new List<PROJECT>();
            if (projectNameContain == null)
                projectNameContain = "";    // Tim kiem trong tat ca cac Project
            foreach (PROJECT p in listProject)
            {
                if (p.PROJECT_NAME.ToLower().Contains(projectNameContain.ToLower()))
                {
                    listResult.Add(p);
                }
            }
            return listResult;
        }

        /// <summary>
        /// Persists whatever ctx is tracking, for example edits made to an entity obtained from
        /// GetById on this same instance.
        /// </summary>
        public void Save(PROJECT project)
        {
            ctx.SubmitChanges();
        }

        /// <summary>
        /// Returns every project of the given type except the one with the given id.
        /// </summary>
        public IEnumerable<PROJECT> GetProjectByIdAndType(int id, int type)
        {
            var projectSame = from p in ctx.PROJECTs
                              where p.PROJECT_TYPE_ID == type &&
                              p.PROJECT_ID != id
                              select p;
            List<PROJECT> lstResult = projectSame.ToList();
            return lstResult;
        }


        /// <summary>
        /// Hoare-style quicksort on sort[left..right] in descending order. Each swap is mirrored in
        /// content, percent and project so that row i of all four arrays stays together. Example:
        /// sort = [10, 80, 40] becomes [80, 40, 10].
        /// </summary>
        public void QuickSort(double[] sort, string[] content, string[] percent, PROJECT[] project, int left, int right)
        {
            int i = left, j = right;
            int m = (left + right) / 2;
            double pivot = sort[m];
            while (i <= j)
            {
                // Using > rather than < is what makes the order descending: i skips values larger
                // than the pivot, and j skips values smaller than it.
                while (sort[i] > pivot)
                {
                    i++;
                }
                while (pivot > sort[j])
                {
                    j--;
                }
                if (i <= j)
                {
                    double tmp = sort[i];
                    sort[i] = sort[j];
                    sort[j] = tmp;

                    string tmpPercent = percent[i];
                    percent[i] = percent[j];
                    percent[j] = tmpPercent;
                    string tmpContent = content[i];
                    content[i] = content[j];
                    content[j] = tmpContent;
                    PROJECT tmpProject = project[i];
                    project[i] = project[j];
                    project[j] = tmpProject;
                    i++;
                    j--;
                }
            }
            // After partitioning, j < i. Each side is recursed only if it still has two or more
            // slots.
            if (left < j)
                QuickSort(sort, content, percent, project, left, j);
            if (i < right)
                QuickSort(sort, content, percent, project, i, right);
        }


        /// <summary>
        /// Walks the diff blocks in order and emits "=" for unchanged pieces of the new text, "-"
        /// for removed old pieces and "+" for inserted new pieces. Example: old [A,B,C] and new
        /// [A,X,C] with one block at position 1 gives "=A", "-B", "+X", "=C".
        /// </summary>
        public static List<string> Generate(DiffResult diffresult)
        {
            List<string> ret = new List<string>();
            // oldPos indexes PiecesNew despite its name. It advances for every new-side piece
            // emitted, so the unchanged gap before each block is PiecesNew[oldPos..InsertStartB).
            var oldPos = 0;
            foreach (DiffBlock block in diffresult.DiffBlocks)
            {
                while (oldPos < block.InsertStartB)
                {
                    ret.Add(NoChangeSymbol + diffresult.PiecesNew[oldPos]);
                    oldPos++;
                }

                // Deleted and inserted pieces are interleaved pairwise up to the shorter count.
                // Each pair consumes one new piece.
                for (var i = 0; i < Math.Min(block.DeleteCountA, block.InsertCountB); i++)
                {
                    ret.Add(DeleteSymbol + diffresult.PiecesOld[i + block.DeleteStartA]);
                    ret.Add(InsertSymbol + diffresult.PiecesNew[i + block.InsertStartB]);
                    oldPos++;
                }

                // Only one side has pieces left over. Extra deletions come from the old text and
                // do not move oldPos, while extra insertions do.
                if (block.DeleteCountA > block.InsertCountB)
                {
                    for (var i = block.InsertCountB; i < block.DeleteCountA; i++)
                    {
                        ret.Add(DeleteSymbol + diffresult.PiecesOld[i + block.DeleteStartA]);
                    }
                }
                else
                {
                    for (var i = block.DeleteCountA; i < block.InsertCountB; i++)
                    {
                        ret.Add(InsertSymbol + diffresult.PiecesNew[i + block.InsertStartB]);
                        oldPos++;
                    }
                }
            }
            // Copies the unchanged tail of the new text after the last block.
            while (oldPos < diffresult.PiecesNew.Length)
            {
                ret.Add(NoChangeSymbol + diffresult.PiecesNew[oldPos]);
                oldPos++;
            }

            return ret;
        }

        /// <summary>
        /// Repeatedly takes a run from the front of the list and wraps it in the matching start and
        /// end markers, with each piece HTML-encoded. The text " same deleted added" is appended at
        /// the end. With no diff lines, only the three counts are output.
        /// </summary>
        public string GenerateSeq(DiffResult diffresult,
                                    string sameSymbolS,string sameSymbolE,
                                    string insertSymbolS,string insertSymbolE,
                                    string deleteSymbolS,string deleteSymbolE
                                    ,int sameWords,int deletedWords,int addedWords)
        {
            List<string> lines = Generate(diffresult);
            StringBuilder result = new StringBuilder();
            while (lines.Count > 0)
            {
                int i;
                // A run of changes starting with a deletion gathers every "-" line up to the next
                // "=" and leaves the "+" lines in place. The next pass therefore starts with them
                // and groups them as one insertion run.
                if (lines[0].StartsWith(DeleteSymbol))
                {
                    i = 0;
                    result.Append(deleteSymbolS);
                    //Nối các từ bị Delete vào result string
                    while (i < lines.Count && lines.Count > 0 && !lines[i].StartsWith(NoChangeSymbol))
                    {
                        if (lines[i].StartsWith(DeleteSymbol))
                        {
                            result.Append(WebUtility.HtmlEncode(lines[i].Substring(1)));
                            lines.RemoveAt(i);
                            deletedWords++;
                        }
                        else
                        {
                            i++;
                        }
                    }

                    result.Append(deleteSymbolE);


                }
                else if (lines[0].StartsWith(InsertSymbol))
                {
                    i = 0;
                    result.Append(insertSymbolS);
                    //Nối các từ được INSERT vào result string
                    while (i < lines.Count && lines.Count > 0 && !lines[i].StartsWith(NoChangeSymbol))
                    {
                        if (lines[i].StartsWith(InsertSymbol))
                        {
                            string word = lines[i].Substring(1);
                            // A piece that is a single space, tab, carriage return or newline is
                            // output but not counted as an added word. Deleted and unchanged
                            // pieces are counted without this check.
                            if (word != " " && word != "\t" && word != "\r" && word != "\n")
                                addedWords++;
                            result.Append(WebUtility.HtmlEncode(word));
                            lines.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                    result.Append(insertSymbolE);
                }
                else
                {
                    i = 0;
                    result.Append(sameSymbolS);
                    // Gathers consecutive "=" lines until the first "-" or "+" line.
                    while (i < lines.Count && lines.Count > 0 && !lines[i].StartsWith(DeleteSymbol) && !lines[i].StartsWith(InsertSymbol))
                    {
                        if (lines[i].StartsWith(NoChangeSymbol))
                        {                           
                            result.Append(WebUtility.HtmlEncode(lines[i].Substring(1)));
                            lines.RemoveAt(i);
                            sameWords++;
                        }
                        else
                        {
                            i++;
                        }
                    }

                    result.Append(sameSymbolE);

                }

            }
            // Check recovers the counts by reading this suffix from the right, so it must stay as
            // three space-separated integers at the end.
            result.Append(" " + sameWords + " " + deletedWords + " " + addedWords);

            return result.ToString();
        }


        /// <summary>
        /// Plain case-sensitive Replace calls applied in array order, each match becoming a single
        /// space. Example: "The cat is on the mat" becomes " cat mat".
        /// </summary>
        public string SplitWords(string NewAbstract)
        {
            string result = NewAbstract;
            for (int i = 0; i < words.Length; i++)
            {
                result = result.Replace(words[i], " ");
            }
            return result;
        }

        /// <summary>
        /// The output arrays must hold a slot for each compared project and at least MAX_Result
        /// slots, because QuickSort reads indexes up to MAX_Result - 1. Slots that are never filled
        /// keep a percentage of 0.
        /// </summary>
        public void Check(int id, string[] resultContent, string[] resultPercent, PROJECT project, List<PROJECT> listProject, PROJECT[] listProjectResult,int MAX_Result)
        {            
            double[] sortPercent = new double[MAX_Result + 1];
            int k = 0;
            var differ = new Differ();
            string abStract = project.PROJECT_ABSTRACT;

            // Only the new abstract has the words in the list removed; each older abstract is
            // diffed as stored.
            abStract = SplitWords(abStract);
            string abStractOld = "";
            foreach (PROJECT p in listProject)
            {
                abStractOld = p.PROJECT_ABSTRACT;
                // Projects with an empty abstract are skipped entirely: they get no result slot
                // and no CHECK_DUPLICATION row.
                if (!abStractOld.Equals(""))
                {
                    // Old text is side A and new text side B. Whitespace and case are ignored, and
                    // words are split on space, line breaks, tab, hyphen and slash.
                    DiffResult diff = differ.CreateWordDiffs(abStractOld, abStract, true, true,
                     new[] { ' ', '\r', '\n', '\t', '-', '/' });
                    var diffstringseq = GenerateSeq(diff, "<span style='color:Red'>", "</span>",
                                                           "<span style='color:green'>", "</span>",
                                                            "<span style='color:gray'>", "</span>",
                                                            sameWords, deletedWords, addedWords);
                    int lenString = diffstringseq.Length;
                    int space = 0;
                    string str = "";
                    int k1 = lenString - 1;
                    // Scans backwards from the end. Digits are prepended to str, and each space
                    // closes one number: first added, then deleted, then same. Example: a suffix "
                    // 12 3 5" gives added 5, deleted 3, same 12, and k1 stops on the space before
                    // 12.
                    while (true)
                    {
                        if (diffstringseq[k1] == ' ')
                        {
                            space++;
                            if (space == 1)
                                addedWords = Convert.ToInt32(str);
                            else if (space == 2)
                                deletedWords = Convert.ToInt32(str);
                            else
                            {
                                sameWords = Convert.ToInt32(str);
                                break;
                            }
                            str = "";
                        }
                        else
                        {
                            str = diffstringseq[k1].ToString() + str;
                        }
                        k1--;
                    }
                    // Substring(0, k1) drops the count suffix together with its leading space,
                    // leaving only the HTML.
                    diffstringseq = diffstringseq.Substring(0, k1);

                    // Percentage of old-text pieces kept in the new text. Example: 12 same and 3
                    // deleted gives 80. Inserted words do not affect it. If both counts are zero
                    // the result is NaN, and Convert.ToDecimal then throws.
                    double result = Math.Round((sameWords * 1.0) / (sameWords + deletedWords) * 100.0, 2);
                    sortPercent[k] = result;

                    // The project is reloaded from ctx and marked as checked. The change is
                    // submitted once for each compared abstract.
                    PROJECT pro = ctx.PROJECTs.Single(x => x.PROJECT_ID == project.PROJECT_ID);
                    pro.CHECKED = 1;
                    ctx.SubmitChanges();


                    // One row per compared pair: PROJECT1_ID is the project being checked and
                    // PROJECT2_ID the project it was compared with.
                    CHECK_DUPLICATION check_duplication = new CHECK_DUPLICATION();
                    check_duplication.PROJECT1_ID = project.PROJECT_ID;
                    check_duplication.PROJECT2_ID = p.PROJECT_ID;
                    check_duplication.PERCENT = Convert.ToDecimal(result);
                    ctx.CHECK_DUPLICATIONs.InsertOnSubmit(check_duplication);
                    ctx.SubmitChanges();

                    // A colour legend that matches the span colours passed to GenerateSeq: red for
                    // unchanged text, gray for deletions and green for insertions.
                    string temp = "<span style='color:red'>Both Projects </span><span style='color:gray'>Old Project "
                                + " </span> <span style='color:Green'>New Project  </span><br><b>";

                    // Below 30 shows green, 30 up to 60 orange, and 60 or more red. For example,
                    // 80 is shown in red.
                    if (result < 30.0)
                        temp += "<span style='color:green'>Duplication: " + result + "% </span><b>";
                    else if (result < 60.0)
                        temp += "<span style='color:orange'>Duplication: " + result + "% </span><b>";
                    else
                        temp += "<span style='color:red'>Duplication: " + result + "% </span><b>";
                    // The same index k ties the diff HTML, the percentage header, the project and
                    // sortPercent[k] together for the sort.
                    resultContent[k] = diffstringseq;
                    resultPercent[k] = temp;
                    listProjectResult[k] = p;

                    k++;
                    // Clears the parsed counts before the next comparison. addedWords is not reset
                    // here.
                    sameWords = 0;
                    deletedWords = 0;
                }
            }
            // Sorts the first MAX_Result slots, highest percentage first.
            QuickSort(sortPercent, resultContent, resultPercent, listProjectResult,
                                    0, MAX_Result - 1);
        }
    }
}
