/*
 * Contracts for full-text indexing of domain entities: the generic base adds, removes, updates and
 * pages search results, and the blog, teacher article and question services each add a full
 * rebuild; the question service covers questions and their replies.
 */
using System.Collections.Generic;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;
using Universum.Model.Domain.Classes;
using Universum.Model.Domain.QuestionIT;

namespace Universum.Model.Services.Indexing
{
    public interface IBlogArticleIndexingService:IIndexingServiceBase<BlogArticle>
    {
        void ReBuildAll();
    }
    public interface ITeacherArticleIndexingService:IIndexingServiceBase<PageArticle>
    {
        void ReBuildAll();
    }
    public interface IQuestionIndexingService:IIndexingServiceBase<Question>,IIndexingServiceBase<QuestionReply>
    {
        /// <summary>
        /// new hides both inherited Find methods, so this call returns questions; the reply Find is
        /// reachable only through IIndexingServiceBase&lt;QuestionReply&gt;.
        /// </summary>
        new List<Question> Find(string query, int pageIndex, int pageSize);
        void ReBuildAll();
    }
    public interface IIndexingServiceBase<TEntity> where TEntity : DomainEntity
    {
        void Add(TEntity entity);
        void Remove(TEntity entity);
        void Update(TEntity entity);
        List<TEntity> Find(string query, int pageIndex, int pageSize);
    }
}
