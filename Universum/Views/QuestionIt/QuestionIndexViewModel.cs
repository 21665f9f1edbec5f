/*
 * Carries one page of questions plus the start index, total count and page size that a view needs
 * for paging.
 */
using System.Collections.Generic;

using Universum.Model.Domain.QuestionIT;

namespace Universum.Views.QuestionIt
{
    public class QuestionIndexViewModel
    {
        public IList<Question> Questions { get; set; }
        public int StartIndex { get; set; }
        public int QuestionsCount { get; set; }
        public int QuestionsPerPage { get; set; }    
    }
}
