using System;
using System.Collections.Generic;
using Universum.Model.Domain.Blogs;

namespace Universum.Model.Services.Blog
{
    public interface IBlogService
    {
        Domain.Blogs.Blog GetBlogByOwner(string owner);
        Domain.Blogs.Blog CreateBlog(string owner);
        void SaveOrUpdate(Domain.Blogs.Blog blog);
        void RemoveBlog(Domain.Blogs.Blog blog);
        int GetBlogArticlesCountFor(Guid guid);
        /// <summary>
        /// pageIndex is a zero-based page index: index 2 with 10 articles per page skips the first
        /// 20. Newest first. The Published variant leaves out unpublished
        /// articles.
        /// </summary>
        IList<BlogArticle> GetBlogArticlesPage(Guid guid, int pageIndex, int articlesPerPage);
        IList<BlogArticle> GetPublishedBlogArticlesPage(Guid guid, int pageIndex, int articlesPerPage);
        /// <summary>
        /// count sets how many of the most recent items to return.
        /// </summary>
        List<Domain.Blogs.Blog> GetLatestBlogs(int count);
        List<BlogArticle> GetLatestArticles(int count);
        List<string> GetUsersWithBlogs();
    }
}
