/*
 * Declares the form for entering a cell range: events for OK, cancel, typing, closing and loading,
 * plus methods to render, validate and read the typed text and to show it, optionally with a
 * parent window.
 */
using PolyWorksObmeVo.Controller.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

public interface ISelectCellsForm
{
    event EventHandler OnOk;
    event EventHandler OnCancel;
    event EventHandler OnTyping;
    event EventHandler OnFormClosedEvent;
    event EventHandler Load;

    Point Location { get; set; }
    bool IsMaxRangeSelected { get; set; }

    void Init(string selectedCells);

    void Render(string selectedCells);

    void RenderInfo(string selectedCells);

    bool ValidateInfo(string selectedCells);

    string GetInputText();

    void Close();

    void Show();

    void Show(IExcelNativeWindow parentForm);

    void Dispose();

    void SetLangModel(SelectCellsLangModel model);
}
