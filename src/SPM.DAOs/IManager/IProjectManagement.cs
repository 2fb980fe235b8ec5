/*
 * Project data-access contract: besides CRUD it lists published and unpublished projects, filters
 * by id and type, searches by a name fragment, and returns display strings such as name, status,
 * type, deadline description and phone for an id.
 */
using System.Collections.Generic;
using DiffPlex.Model;
using SPM.Entities;
namespace SPM.DAOs.IManager
{
    public interface IProjectManagement
    {
        IEnumerable<PROJECT> GetAllProjectPublish();
        IEnumerable<PROJECT> GetAllProjectUnPublish();
        PROJECT GetById(int id);
        void Add(PROJECT project);
        void Delete(long proId);
        void EditStatus(int id, int statuspublished);
        void Save(PROJECT project);
        IEnumerable<PROJECT> GetProjectByIdAndType(int id, int type);
        IEnumerable<PROJECT> GetAll();
        string GetFullNameByID(int id);
        string GetStatusByID(int id);
        string GetProjectTypeByID(int id);
        string GetDescriptionDeadlineByID(int id);
        string GetPhoneByUserID(int id);
        IEnumerable<PROJECT> Find(string projectNameContain);
        /// <summary>
        /// Takes four parallel arrays, a numeric key with matching content, percent and PROJECT
        /// entries, plus the index range given by left and right.
        /// </summary>
        void QuickSort(double[] sort, string[] content, string[] percent, PROJECT[] project, int left, int right);
        /// <summary>
        /// Builds a string from a DiffPlex DiffResult using start and end markers for same,
        /// inserted and deleted text, along with word counts.
        /// </summary>
        string GenerateSeq(DiffResult diffresult, string sameSymbolS, string sameSymbolE, string insertSymbolS, string insertSymbolE, string deleteSymbolS, string deleteSymbolE, int sameWords, int deletedWords, int addedWords);
        void Check(int id, string[] resultContent, string[] resultPercent, PROJECT project, List<PROJECT> listProject, PROJECT[] listProjectResult, int MAX_Result);
    }
}
