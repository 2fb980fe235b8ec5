using SPM.Entities;
using System.Collections.Generic;

namespace SPM.DAOs.IManager
{
    public interface ITypeUserManager
    {
        IEnumerable<TypeUser> GetAll();
        TypeUser GetById(int id);
        void Add(TypeUser tUser);
        void Delete(long tUserId);
        void Save(TypeUser tUser);

    }
}
