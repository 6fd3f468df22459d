/*
 * Tests of automatic creation. A generated answer and question are checked by solving the question
 * on a second window. ManyQuestions.CreateQuestions is run into a temporary folder and its files
 * are read back and compared with a solved board. The dialog is then driven through its controls
 * into a folder where one output path is taken by a directory, to check the error alert and that
 * the dialog closes.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NumberPlaceMakerForm;
using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.XML;
using Xunit;

/// <summary>自動作成: answer patterns, questions, and many questions at once.</summary>
public class CreationTests
{
    [Fact]
    public void CreateQuestion_GivesAQuestionThatExamineSolvesToItsAnswer()
    {
        var DW = UI.Start();
        // CreateAnswer needs the answer pattern, which becomes ready asynchronously, so the test
        // waits for it by pumping messages.
        UI.PumpUntil(() => DW.BS.bPatternReady);
        Assert.Equal(InputResult.Success, DW.BS.CreateAnswer());
        Assert.True(AnalysisTests.IsValidSolution(UI.Answers(DW)));

        Assert.Equal(InputResult.Success, DW.BS.CreateQuestion());
        string question = UI.Givens(DW), answer = UI.Answers(DW);
        Assert.True(AnalysisTests.IsValidSolution(answer));
        // A question must have at least 17 givens and fewer than 81.
        Assert.InRange(question.Count(c => c != '0'), 17, 80);

        // Solving the question alone on a fresh window must give exactly the generated answer.
        var other = UI.Start();
        other.BS.SetQuestionArray(UI.Parse(question));
        other.BS.Examine(false, false);
        Assert.Equal(answer, UI.Answers(other));
        other.Close();
        DW.Close();
    }

    [Fact]
    public void ManyQuestions_WritesEachQuestionItsAnswerAndAnIndex()
    {
        var DW = UI.Start();
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        // Called directly on the test thread for 2 questions, without showing the dialog.
        new ManyQuestions(DW).CreateQuestions(2, dir);

        string index = File.ReadAllText(Path.Combine(dir, "index.htm"));
        Assert.True(File.Exists(Path.Combine(dir, "NumberPlaceDesign.css")));
        var questions = new string[2];
        for (int i = 1; i <= 2; i++)
        {
            foreach (var name in new[] { "Question", "Answer", "QuestionAndAnswer" })
            {
                // The file names checked are the ones the settings produce in this run: Question,
                // Answer, QuestionAndAnswer, NumberPlaceData and index.
                Assert.Contains("href=\"" + name + i + ".htm\"", index);
                Assert.Contains("ナンプレ第" + i + "問", File.ReadAllText(Path.Combine(dir, name + i + ".htm")));
            }
            Assert.Contains("href=\"NumberPlaceData" + i + ".xml\"", index);

            // the XML question, solved, is the answer page's board
            var XSC = XMLProcessor.Load(Path.Combine(dir, "NumberPlaceData" + i + ".xml"));
            var board = UI.Start();
            board.BS.SetQuestionArray(XSC.GetQuestion(board.BS.SurfaceSize));
            board.BS.Examine(false, false);
            questions[i - 1] = UI.Givens(board);
            string page = File.ReadAllText(Path.Combine(dir, "Answer" + i + ".htm"));
            // Joins the digits of the Question and Answer spans in page order and compares them
            // with the solved board's 81-character string.
            string digits = string.Concat(Regex.Matches(page, @"<span class=""(?:Question|Answer)"">(\d)</span>").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Equal(UI.Answers(board), digits);
            board.Close();
        }
        // Two questions made one after the other must differ.
        Assert.NotEqual(questions[0], questions[1]);

        // through its window: a file that cannot be written is reported, and the main window is usable again
        string full = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        // A directory named Question1.htm blocks the first page, so writing fails with a file
        // error and the dialog's alert appears.
        Directory.CreateDirectory(Path.Combine(full, "Question1.htm"));
        var window = new ManyQuestions(DW);
        window.Show();
        window.Controls.OfType<TextBox>().Single().Text = full;
        UI.Find<NumericUpDown>(window).Value = 1;
        var alerts = UI.Answering(() =>
        {
            UI.Find<Button>(window, "作成").PerformClick();
            // The window is back to Default once the dialog has popped its Creating state after
            // the error.
            UI.PumpUntil(() => DW.CurrentFormState == FormState.Default);
        });
        Assert.Equal(new[] { "エラー" }, alerts);
        // The dialog closes itself after the error as well.
        Assert.True(window.IsDisposed);
        DW.Close();
    }
}
