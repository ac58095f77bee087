namespace Renmevik.Control.Common
{
    /// <summary>
    /// Different style supported by the PopupDialog component
    /// </summary>
    public enum DialogStyle { NonModal, Modal, ModalDimmed, WithBackGround = ModalDimmed };
}
