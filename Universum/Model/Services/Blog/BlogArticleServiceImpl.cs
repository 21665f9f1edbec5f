/*
 * Service that creates, loads, saves and removes blog articles through the repository and keeps
 * the article index in step on save and removal. The slug is rebuilt on every save from the
 * article's ID and title. Comments are stored and read through the same repository but are not
 * indexed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.Blog;
using Universum.Model.Domain.Blogs;
using Universum.Model.Services.Indexing;

namespace Universum.Model.Services.Blog
{
    /// <summary>
    /// Manages blog Articles
    /// </summary>
    public class BlogArticleServiceImpl : IBlogArticleService
    {
        //service dependencies
        private IRepository _Repository;
        private IPrincipal _Principal;
        private IBlogService _BlogService;
        private IBlogArticleIndexingService _BlogArticleIndexingService;
        private IFriendlyUrlService _FriendlyUrlService;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="principal"></param>
        /// <param name="blogService"></param>
        /// <param name="blogArticleIndexingService"></param>
        /// <param name="friendlyUrlService"></param>
        public BlogArticleServiceImpl(IRepository repository, IPrincipal principal, IBlogService blogService, IBlogArticleIndexingService blogArticleIndexingService, IFriendlyUrlService friendlyUrlService)
        {
            this._Repository = repository;
            this._Principal = principal;
            this._BlogService = blogService;
            this._BlogArticleIndexingService = blogArticleIndexingService;
            this._FriendlyUrlService = friendlyUrlService;
        }

        public BlogArticle Create()
        {
            // The new article gets a fresh ID, the current user's blog and name, and local time;
            // it is not stored until SaveOrUpdate is called. GetBlogByOwner must return a blog, or
            // reading ID fails.
            return new BlogArticle() { ID = Guid.NewGuid(), 
            BlogId = _BlogService.GetBlogByOwner(_Principal.Identity.Name).ID, 
            Username = _Principal.Identity.Name, 
            Created = DateTime.Now }; 
        }

        public BlogArticle GetArticleById(Guid id)
        {
            return _Repository.Load<BlogArticle>(id);
        }

        public void RemoveArticleById(Guid id)
        {
            // The article is loaded first, then removed from the repository and after that from
            // the index.
            BlogArticle article = GetArticleById(id);

            _Repository.Remove<BlogArticle>(article);
            _BlogArticleIndexingService.Remove(article);
        }

        public void SaveOrUpdate(BlogArticle article)
        {
            // For example, if ToInt gives 42 and the title is "Hello World", the slug is "42-Hello
            // World". Because it is rebuilt here, a title change changes the slug; a null title
            // gives "42-".
            StringBuilder slugSource = new StringBuilder(article.ID.ToInt().ToString()).Append("-").Append(article.Title);

            article.Slug = slugSource.ToString();
            
            _Repository.SaveOrUpdate<BlogArticle>(article);
            // The index is updated only after the repository save has returned.
            _BlogArticleIndexingService.Update(article);
        }

        public BlogArticle GetArticleBySlug(string slug)
        {
            // Returns the first match, or null if none.
            return _Repository.Query<BlogArticle>(
                new BlogArticleBySlug(slug)).FirstOrDefault();
        }

        public void SaveComment(BlogCommentArticle comment)
        {
            _Repository.SaveOrUpdate<BlogCommentArticle>(comment);
        }

        public IList<BlogCommentArticle> GetCommentsByArticleId(Guid guid)
        {
            // Comments come back ordered by Publish, earliest first.
            return _Repository.Query<BlogCommentArticle>(
                new BlogArticleCommentByBlogArticleId(guid)).OrderBy(item => item.Publish).ToList();
        }
    }
}
