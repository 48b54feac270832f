/// <summary>
/// Four separate callback interfaces for mouse button down, button up, button held, and scroll up
/// or down.
/// </summary>
public interface IMouseButtonDown
{
    void ButtonDown();
}

public interface IMouseButtonUp
{
    void ButtonUP();
}

public interface IMouseButtonPressing
{
    void ButtonPressing();
}

public interface IMouseScrollAction
{
    void ScrollUp();
    void ScrollDown();
}
